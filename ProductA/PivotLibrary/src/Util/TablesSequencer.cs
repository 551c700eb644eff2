/*
 * Orders table names from a sequence tree. Each entry maps a name to a space-separated list, and
 * items starting with "@" name further entries that are expanded in place, starting from ROOT. The
 * expanded items become MODULE_item names, keeping those present in the given tables. The
 * notifications and extra-info sheets then go to the front, and custom-order tables not yet placed
 * are appended.
 */
using System;
using System.Collections.Generic;

using PivotLibrary.Library;

namespace PivotLibrary.Util
{
    public static class TablesSequencer
    {
        private static List<string> ReorderList(IDictionary<string, string> tree)
        {
            var res = new List<string>();
            if (!tree.ContainsKey(Constants.TreeRootEntry))
            {
                throw new KeyNotFoundException("Wrong tables sequence. No ROOT element");
            }

            res = GetList(tree[Constants.TreeRootEntry]);
            var hasChanges = true;
            while (hasChanges)
            {
                hasChanges = false;
                // Walks backwards so a group's items inserted at i do not shift positions still to
                // be visited. Passes repeat until nothing expands, so nested groups resolve: ROOT
                // "a @g" with g "b c" gives a, b, c. A group name with no entry is just dropped.
                for (var i = res.Count - 1; i >= 0; i--)
                {
                    if (res[i].StartsWith(Constants.GroupIdicator))
                    {
                        var groupName = res[i].Substring(1);
                        res.RemoveAt(i);
                        if (tree.ContainsKey(groupName))
                        {
                            hasChanges = true;
                            res.InsertRange(i, GetList(tree[groupName]));
                        }
                    }
                }
            }

            return res;
        }

        public static List<string> GetOrderedList(IDictionary<string, string> tree, List<string> tables, string module, string CustomTablesOrder)
        {
            var res = new List<string>();
            var reordered = ReorderList(tree);
            foreach (var key in reordered)
            {
                var tableName = string.Format("{0}_{1}", module.ToUpper(), key);
                if (tables.Contains(tableName))
                {
                    res.Add(tableName);
                }
            }

            // Notifications is put first, then extra info in front of it, so EXTRAINFO leads when
            // both exist.
            HandleList(tables, res, Constants.NotificationsSheet);
            HandleList(tables, res, Constants.ExtraInfoSheet);

            // Custom keys are full table names split on single spaces; tables reached by neither
            // the tree nor this list are left out.
            foreach (var key in CustomTablesOrder.Split(' '))
            {
                if (tables.Contains(key) && !res.Contains(key))
                {
                    res.Add(key);
                }
            }

            return res;
        }

        private static void HandleList(List<string> tables, List<string> handledTables, string key)
        {
            if (tables.Contains(key))
            {
                if (handledTables.Contains(key))
                    handledTables.Remove(key);
                handledTables.Insert(0, key);
            }
        }

        private static List<string> GetList(string s)
        {
            return new List<string>(s.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
