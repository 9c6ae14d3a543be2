/*
 * Tests drive a shown Battle form by clicking its Run! button and then check the logged hit IDs.
 * They also check how BalancedNode picks a hit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ksis_4a.Tests
{
    public class BattleTests
    {
        /// <summary>
        /// Clicks the form's own Run! button and returns the hit IDs it logged to the text box.
        /// </summary>
        static int[] ClickRun(Battle battle)
        {
            ((Button)battle.Controls["button1"]).PerformClick();
            // Lines are split on CRLF, so the text box is expected to use Windows line endings.
            string[] lines = battle.Controls["textBox1"].Text
                .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // The text box must match the contents of 1.csv line for line.
            Assert.Equal(File.ReadAllLines("1.csv"), lines);
            foreach (string line in lines)
                Assert.Matches(@"^(normal hit; (1[5-9]|[23]\d)|!combo hit; (4\d|5[01]))$", line);
            // The ID is the last space-separated token, e.g. "!combo hit; 47" gives 47.
            return lines.Select(l => int.Parse(l.Split(' ').Last())).ToArray();
        }

        [Fact]
        public void RunLogsThousandHitsToTextBoxAndFile()
        {
            // Deleting the file first makes the counts start at zero. The second click expects
            // 2000 lines, so both the file and the text box keep earlier runs.
            File.Delete("1.csv");
            using (var battle = new Battle())
            {
                battle.Show();
                Assert.Equal(1000, ClickRun(battle).Length);
                Assert.Equal(2000, ClickRun(battle).Length);
            }
        }

        [Fact]
        public void RunSpreadsNormalHitsEvenlyAndCombosSpendTheirHits()
        {
            int[] ids;
            using (var battle = new Battle())
            {
                battle.Show();
                ids = ClickRun(battle);
            }
            // This counts the IDs in the range [from, from+width); for example, count(15, 5)
            // covers 15–19.
            Func<int, int, int> count = (from, width) => ids.Count(id => id >= from && id < from + width);
            // These are five normal groups of five IDs: 15–19, 20–24, up to 35–39.
            int[] normal = Enumerable.Range(0, 5).Select(b => count(15 + 5 * b, 5)).ToArray();
            // These are four combo groups of three IDs: 40–42, 43–45, 46–48 and 49–51.
            int[] combo = Enumerable.Range(0, 4).Select(c => count(40 + 3 * c, 3)).ToArray();
            AssertEven(normal);
            for (int b = 0; b < 5; b++)
                AssertEven(Enumerable.Range(15 + 5 * b, 5).Select(leaf => count(leaf, 1)));
            Assert.All(combo, c => Assert.True(c >= 1));
            // Each combo count is bounded by a multiple of one normal group's count, with factors
            // of 4, 5, 3 and 5.
            Assert.True(4 * combo[0] <= normal[0]);
            Assert.True(5 * combo[1] <= normal[1]);
            Assert.True(3 * combo[2] <= normal[2] && combo[2] <= combo[1]);
            Assert.True(5 * combo[3] <= normal[3] && combo[3] <= combo[0]);
        }

        static void AssertEven(IEnumerable<int> counts)
        {
            // This passes when the largest and smallest counts differ by at most one.
            Assert.True(counts.Max() - counts.Min() <= 1);
        }

        [Fact]
        public void GetHitTakesFirstLightestChildAndPicksAtRandomAmongEqualOnes()
        {
            var node = new BalancedNode(0, 0);
            node.AddLeave(1, 3);
            node.AddLeave(2, 1);
            node.AddLeave(3, 1);
            // With leaf weights 3, 1 and 1, the test expects ID 1.
            Assert.Equal(1, node.GetHit());

            var equal = new BalancedNode(0, 0);
            for (int i = 0; i < 3; i++)
                equal.AddLeave(i, 2);
            // Three equal leaves must not return the same ID on all 100 calls.
            Assert.True(Enumerable.Range(0, 100).Select(_ => equal.GetHit()).Distinct().Count() > 1);
        }
    }
}
