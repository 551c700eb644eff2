/*
 * An ordered row of Pair values that also keeps a list of StyleName entries with duplicates
 * dropped. Pairs added through the constructors or Add are cloned, and each adds a style for its
 * variable name and a style for its variable and value. Rows built from other rows merge in those
 * rows' styles. Equality and hashing look only at the pairs in order, never at the styles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using PivotLibrary.Style;

namespace PivotLibrary.Matrix
{
    public class PairRow : IEnumerable<Pair>
    {
        List<Pair> List { get; set; }
        public List<StyleName> Styles { get; set; }
        public PairRow()
        {
            Init();
        }
        public PairRow(PairRow left)
        {
            Init();
            CopyStyles(left.Styles);
            CopyToList(left.List);
        }
        /// <summary>
        /// Copies left and appends one more pair, so the new row is one longer; the pairs are
        /// cloned into a new list, leaving left's list unchanged.
        /// </summary>
        public PairRow(PairRow left, Pair pair)
        {
            Init();
            CopyStyles(left.Styles);
            CopyToList(left.List);
            AddPair(pair);
        }
        /// <summary>
        /// Joins the rows with left's pairs first, then right's; styles keep the order they were
        /// first seen in, with any repeats skipped.
        /// </summary>
        public PairRow(PairRow left, PairRow right)
        {
            Init();
            CopyToList(left.List);
            CopyStyles(left.Styles);
            CopyToList(right.List);
            CopyStyles(right.Styles);
        }
        void CopyStyles(IEnumerable<StyleName> list)
        {
            foreach (var item in list)
            {
                if (!Styles.Contains(item))
                {
                    Styles.Add(item);
                }
            }
        }
        private void Init()
        {
            Styles = new List<StyleName>();
            List = new List<Pair>();
        }

        public int Count
        {
            get
            {
                return List.Count;
            }
        }
        public Pair this[int i]
        {
            get
            {
                return List[i];
            }
        }

        public void Add(Pair pair)
        {
            AddPair(pair);
        }
        /// <summary>
        /// Unlike Add, this stores the given pair itself without cloning it and records no styles
        /// for it.
        /// </summary>
        public void Insert(int p, Pair pair)
        {
            List.Insert(p, pair);
        }
        void CopyToList(IEnumerable<Pair> list)
        {
            foreach (var item in list)
            {
                AddPair(item);
            }
        }
        /// <summary>
        /// For a pair with Var "A" and Val "1", this adds a style "A" at VariableName priority and
        /// "A_1" at Variable priority, each only if Styles does not already contain an equal entry.
        /// </summary>
        private void AddPair(Pair pair)
        {
            List.Add(pair.Clone());

            StyleName pairType = new StyleName(pair.Var, StylePriority.VariableName);
            StyleName pairPair = new StyleName(pair.Var + "_" + pair.Val, StylePriority.Variable);

            if (!Styles.Contains(pairType))
            {
                Styles.Add(pairType);
            }
            if (!Styles.Contains(pairPair))
            {
                Styles.Add(pairPair);
            }
        }
        #region IEnumerable<Pair> Members

        public IEnumerator<Pair> GetEnumerator()
        {
            return (IEnumerator<Pair>)List.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Pairs are compared position by position with Pair.Equals, so rows with the same pairs
        /// but different styles are equal; once a mismatch sets b to false it stays false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else
            {
                if (obj is PairRow)
                {
                    var right = obj as PairRow;
                    if (right.List.Count != List.Count)
                    {
                        return false;
                    }
                    else
                    {
                        bool b = true;
                        for (int i = 0; i < List.Count; i++)
                        {
                            var a1 = List[i];
                            var a2 = right.List[i];
                            b = b && a1.Equals((object)a2);
                        }
                        return b;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Each step works out hashCode * 62 plus the pair's hash, so order matters: one pair
        /// hashing to 5 gives 97 + 97 * 61 + 5 = 6019.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 97;
            foreach (var item in List)
            {
                hashCode = hashCode + (hashCode * 61) + item.GetHashCode();
            }
            return hashCode;
        }

        /// <summary>
        /// Joins each pair's text with no separator, so an empty row yields an empty string.
        /// </summary>
        public override string ToString()
        {
            string res = string.Empty;
            foreach (var item in List)
            {
                res += item.ToString();
            }
            return res;
        }

    }
}
