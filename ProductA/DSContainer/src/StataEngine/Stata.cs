/*
 * Static entry points named after Stata commands that act on a Container. Inspect and Summarize
 * delegate to their element builders, and Load goes through ContainerFacade. KeepIn and List work
 * on row ranges given as 1-based inclusive bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DSContainer.Calculators;
using DSContainer.Core;
using DSContainer.Core.Variables;

namespace DSContainer.StataEngine
{
    public class Stata
    {
        public static InspectElements Inspect(Container container, string varName)
        {
            return InspectElements.Create(container, varName);
        }

        /// <summary>
        /// Keeps rows beginNumber through endNumber counted from 1. With 5 rows, KeepIn(2, 3) keeps
        /// zero-based rows 1 and 2 and drops rows 0, 3 and 4.
        /// </summary>
        public static void KeepIn(Container container, int beginNumber, int endNumber)
        {
            // Walks from the last row downward so dropping a row does not shift the indexes still
            // to be visited.
            for (int i = container.Count - 1; i >= 0; --i)
            {
                if (i < beginNumber - 1 || i >= endNumber)
                {
                    container.DropRow(i);
                }
            }
        }

        public static string List(Container container, string varList)
        {
            return Stata.List(container, varList, 1, container.Count);
        }

        public static string List(Container container, string varList, int beginNumber, int endNumber)
        {
            // Names are separated by single spaces and trimmed. The output is a tab-separated
            // header line followed by one line per row.
            var varNames = varList.Split(' ');
            for (int i = 0; i < varNames.Length; ++i)
            {
                varNames[i] = varNames[i].Trim();
            }
            var sb = new StringBuilder();
            sb.AppendLine();
            foreach (var varName in varNames)
            {
                sb.AppendFormat("{0}\t\t", varName);
            }
            sb.AppendLine();
            // Converts the 1-based inclusive range to zero-based indexes beginNumber-1 through
            // endNumber-1.
            for (int i = beginNumber - 1; i < endNumber; ++i)
            {
                foreach (var varName in varNames)
                {
                    sb.AppendFormat("{0}\t\t", container.GetValueAsString(varName, i));
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }

        public static Container Load(string fileName, int codePage)
        {
            return ContainerFacade.Load(fileName, codePage);
        }

        public static SummarizeElements Summarize(Container container, string varName, string filter)
        {
            return SummarizeElements.Create(container, varName, filter);
        }
    }
}
