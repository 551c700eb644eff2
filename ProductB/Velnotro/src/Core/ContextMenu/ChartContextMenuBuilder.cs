/*
 * Rebuilds a chart context menu each time it opens. The menu is cleared, each registered
 * contributor adds items through a shared creation object, and a trailing separator is trimmed.
 */
using System;
using System.Collections.Generic;
using Velnotro.Settings;
using Zalvedor.Core.Draw;
using Telerik.Windows.Controls;

namespace Velnotro.Core.ContextMenu
{
	public class ChartContextMenuBuilder
	{
		List<IChartContextMenuContributor> Contributors { get; } = new();
		ChartContextMenuCreation _context;

		public void Add(IChartContextMenuContributor contributor)
		{
			if (contributor == null)
				throw new ArgumentNullException(nameof(contributor));
			// Inserting at the front means the most recently added contributor adds its items
			// first.
			Contributors.Insert(0, contributor);
		}

		public void MenuOpening(CursorInfo cursorInfo, IContext context, RadContextMenu menu)
		{
			menu.Items.Clear();
			// A new creation object for each opening carries the current cursor and view to the
			// contributors.
			_context = new ChartContextMenuCreation(cursorInfo, context, menu);
			foreach (var ci in Contributors)
			{
				ci.ContextMenuOpening(_context);
			}

			// Remove unnecessary separators from the bottom of the menu.
			if (menu.Items.Count > 0)
			{
				// Only one trailing separator is removed; AddSeparator never adds two in a row.
				var last = menu.Items.Count - 1;
				if (menu.Items[last] is RadMenuSeparatorItem)
					menu.Items.RemoveAt(last);
			}
		}
	}
}
