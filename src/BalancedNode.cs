/*
 * Models a tree of weighted nodes, each with an ID, a weight and an ordered list of child nodes,
 * and picks which child to follow next. GetHit favours the lightest child, so a caller that raises
 * a picked child's weight after each pick spreads its later picks across the children.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ksis_4a
{
    class BalancedNode
    {
        int _id;
        int _weight;
        List<BalancedNode> _leaves;
        /// <summary>
        /// Each node has its own generator, used only to break ties in GetHit.
        /// </summary>
        Random rnd = new Random();

        public int ID
        {
            get { return this._id; }
            set { _id = value; }
        }
        public int Weigth
        {
            get { return this._weight; }
            set { _weight = value; }
        }

        public BalancedNode(int id, int weight)
        {
            _id = id;
            _leaves = new List<BalancedNode>();
            _weight = weight;
        }

        public bool AddLeave(int id, int weight)
        {
            _leaves.Add(new BalancedNode(id, weight));
            return true;
        }
        public BalancedNode this[int value]
        {
            get{return _leaves[value];}
        }

        /// <summary>
        /// Returns the first index holding the smallest weight, and returns a random index only
        /// when every child has the same weight. It throws when the node has no children, because
        /// it reads the first child before looping.
        /// </summary>
        public int GetHit()
        { 
            int minimum = _leaves[0].Weigth;
            bool equal = true;
            int minLeave = 0;
            int leaveCounter = 0;
            foreach(BalancedNode b in _leaves)
            {
                if (minimum > b.Weigth)
                {
                    minimum = b.Weigth;
                    minLeave = leaveCounter;
                    equal = false;
                }
                leaveCounter++;
            }
            foreach (BalancedNode b in _leaves)
            {
                if (minimum == b.Weigth)
                    continue;
                else
                    equal = false;
            }

            if (equal)
                minLeave = rnd.Next(0, _leaves.Count);

            return minLeave;
        }
    }

}
