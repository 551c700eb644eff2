/*
 * Adds operations that size the grids to the current header counts and that join two matrices side
 * by side or one under the other.
 */
using System;
using System.Collections.Generic;

namespace PivotLibrary.MatrixEngine
{
    public class InternalMatrix:BaseMatrix
    {
        /// <summary>
        /// Row and column names must be set first, since RowCount and ColCount come from them;
        /// every cell starts as null.
        /// </summary>
        public void ResetData()
        {
            Variables = new List<List<string>>();
            Data = new List<List<string>>();
            for (int i = 0; i < RowCount; i++)
            {
                Variables.Add(new List<string>());
                Data.Add(new List<string>());
                for (int j = 0; j < ColCount; j++)
                {
                    Variables[i].Add(null);
                    Data[i].Add(null);
                }
            }
        }

        /// <summary>
        /// Works like ResetData but leaves Variables untouched.
        /// </summary>
        public void ResetVals()
        {
            Data = new List<List<string>>();
            for (int i = 0; i < RowCount; i++)
            {
                Data.Add(new List<string>());
                for (int j = 0; j < ColCount; j++)
                {
                    Data[i].Add(null);
                }
            }

        }

        /// <summary>
        /// Only ColNames and the Variables rows grow; Data and Formats are left as they were.
        /// </summary>
        public void AppendToRight(InternalMatrix matrix)
        {
            if (RowCount != matrix.RowCount)
                throw new Exception("The matrix specified is not rectangular");
            foreach (var c in matrix.ColNames)
                ColNames.Add(c);
            for (int i = 0; i < matrix.Variables.Count; i++)
                foreach (var s in matrix.Variables[i])
                    Variables[i].Add(s);
        }

        /// <summary>
        /// Each row of the other matrix's Variables is copied into a new list, so later edits to
        /// one matrix don't show in the other. Data and Formats are not extended.
        /// </summary>
        public void AppendToBottom(InternalMatrix matrix)
        {
            if (ColCount != matrix.ColCount)
                throw new Exception("The matrix specified is not rectangular");
            foreach (var c in matrix.RowNames)
                RowNames.Add(c);
            for (int i = 0; i < matrix.Variables.Count; i++)
                Variables.Add(new List<string>(matrix.Variables[i].ToArray()));
        }
    }
}
