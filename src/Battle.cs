/*
 * Runs a simulated fight on a WinForms form. A fixed tree of BalancedNode moves is built when the
 * form is constructed, and each button click walks picks down the tree until 1000 hits have
 * landed. Normal-branch picks always land and add to a per-group counter. Combo-branch picks land
 * only when enough normal hits, and for two combos an earlier combo, have been stored, and landing
 * spends them. Each pick raises weights along its path, which steers the next pick elsewhere, and
 * landed hits go to the text box and a CSV file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ksis_4a
{
    public class Battle : Form
    {
        /// <summary>
        /// Keeps every logged line since the form was created and is never cleared, so each run's
        /// file also holds the lines of earlier runs.
        /// </summary>
        List<String> output = new List<string>();
        BalancedNode root = new BalancedNode(0, 0);
        /// <summary>
        /// Counts landed normal hits per group, indexed by group ID minus 3, so IDs 3 to 7 use
        /// slots 0 to 4.
        /// </summary>
        int [] normalHitCounter = new int[5];
        /// <summary>
        /// Counts landed combos by combo ID minus 8. Combos 10 and 11 each spend one stored combo 9
        /// and combo 8.
        /// </summary>
        int[] comboHitSuccess = new int[4];

        public Battle()
        {
            InitializeComponent();
            TreeInitialize();
        }

        private void button1_Click(object sender, EventArgs e)
        {
         PerformFight();   
        }

        private void WriteToOutput(String str)
        {
            output.Add(str);
            // The text box needs the line break, but the list keeps bare lines for WriteAllLines.
            textBox1.AppendText(str + "\r\n");
        }
        private void WriteToFile()
        {
            System.IO.File.WriteAllLines(@"./1.csv",output);
        }

        /// <summary>
        /// Root child 0 (ID 1) is the normal branch, with groups 3 to 7 that each hold five moves
        /// numbered 15 to 39. Root child 1 (ID 2) holds combos 8 to 11 with three moves each,
        /// numbered 40 to 51. It starts at weight 1, so the first pick goes to the normal branch.
        /// </summary>
        private void TreeInitialize()
        {
            root.AddLeave(1, 0);
            root.AddLeave(2, 1);
            int value = 15;
            for (int i = 0; i < 5; i++)
            {
                root[0].AddLeave(i + 3, 0);

                for (int j = 0; j < 5; j++) 
                {
                    root[0][i].AddLeave(value, 0);
                    value++;
                }
            }
            value = 40;
            for (int i = 0; i < 4; i++)
            {
                root[1].AddLeave(i + 8, 0);
                root[1][i].AddLeave(value, 0);
                value++;
                root[1][i].AddLeave(value, 0);
                value++;
                root[1][i].AddLeave(value, 0);
                value++;
            }
        }

        private void PerformFight()
        {
            int hit1 = 0;
            int counter = 0;
            // Only landed hits raise counter, so failed combo attempts keep the loop running
            // without counting.
            while (counter < 1000)
            {
                hit1 = root.GetHit();
                int hit2 = root[hit1].GetHit();
                int hit3 = root[hit1][hit2].GetHit();
                // Index 0 is the normal branch. Its weight rises by 2 per normal hit but only by 1
                // per combo attempt, so the combo branch tends to be picked about twice as often.
                if (hit1 < 1)
                {
                    root[hit1].Weigth += 1;
                    root[hit1][hit2].Weigth += 1;
                    normalHitCounter[root[hit1][hit2].ID - 3] += 1;
                    root[hit1][hit2][hit3].Weigth += 1;
                    WriteToOutput("normal hit; " + root[hit1][hit2][hit3].ID);
                    counter++;
                    root[hit1].Weigth += 1;
                }
                else
                {
                    root[hit1].Weigth += 1;
                    // A failed attempt still raises the combo and move weights, so the next pick
                    // at that level moves to another combo or move.
                    switch (root[hit1][hit2].ID)
                    {
                        case 8: 
                            // For example, after four normal hits in group 3 the slot reads 4, the
                            // combo lands and the slot drops back to 0.
                            if (normalHitCounter[0] >= 4)
                            {
                                comboHitSuccess[0] += 1;
                                normalHitCounter[0] -= 4;
                                root[hit1][hit2].Weigth += 1;
                                root[hit1][hit2][hit3].Weigth += 1;
                                WriteToOutput("!combo hit; " + root[hit1][hit2][hit3].ID);
                                counter++;
                            }
                            else
                            {
                                root[hit1][hit2].Weigth += 1;
                                root[hit1][hit2][hit3].Weigth += 1;
                            }
                            break;
                        case 9:
                            if (normalHitCounter[1] >= 5)
                            {
                                comboHitSuccess[1] += 1;
                                normalHitCounter[1] -= 5;
                                root[hit1][hit2].Weigth += 1;
                                root[hit1][hit2][hit3].Weigth += 1;
                                WriteToOutput("!combo hit; " + root[hit1][hit2][hit3].ID);
                                counter++;
                            }
                            else
                            {
                                root[hit1][hit2].Weigth += 1;
                                root[hit1][hit2][hit3].Weigth += 1;
                            }
                            break;
                        case 10:
                            // This combo needs three group-5 hits plus one landed combo 9, and it
                            // spends both.
                            if (normalHitCounter[2] >= 3 && comboHitSuccess[1] >= 1)
                            {
                                comboHitSuccess[2] += 1;
                                comboHitSuccess[1] -= 1;
                                normalHitCounter[2] -= 3;
                                root[hit1][hit2].Weigth += 1;
                                root[hit1][hit2][hit3].Weigth += 1;
                                WriteToOutput("!combo hit; " + root[hit1][hit2][hit3].ID);
                                counter++;
                            }
                            else
                            {
                                root[hit1][hit2].Weigth += 1;
                                root[hit1][hit2][hit3].Weigth += 1;
                            }
                            break;
                        case 11:
                            // This combo needs five group-6 hits plus one landed combo 8, and it
                            // spends both.
                            if (normalHitCounter[3] >= 5 && comboHitSuccess[0] >= 1)
                            {
                                comboHitSuccess[3] += 1;
                                normalHitCounter[3] -= 5;
                                comboHitSuccess[0] -= 1;
                                root[hit1][hit2].Weigth += 1;
                                root[hit1][hit2][hit3].Weigth += 1;
                                WriteToOutput("!combo hit; " + root[hit1][hit2][hit3].ID);
                                counter++;
                            }
                            else
                            {
                                root[hit1][hit2].Weigth += 1;
                                root[hit1][hit2][hit3].Weigth += 1;
                            }
                            break;
                    }

                }
            }
            // Overwrites 1.csv in the working directory with the whole log.
            WriteToFile();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(401, 30);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Run!";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // textBox1
            //
            this.textBox1.Location = new System.Drawing.Point(12, 30);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(362, 286);
            this.textBox1.TabIndex = 1;
            //
            // Battle
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(507, 328);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Name = "Battle";
            this.Text = "Battle";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
    }

}
