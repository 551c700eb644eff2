/*
 * Gives context-menu contributors the cursor position, view details and helpers for adding items
 * to the menu being built. Each Add overload ends by building a RadMenuItem and appending it to
 * the menu, so items appear in the order they are added. Separators are filtered here and finally
 * by the builder.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Telerik.Windows.Controls;
using Velnotro.Settings;
using Zalvedor.Core.Draw;
using Zalvedor.Core.Draw.Projection;

namespace Velnotro.Core.ContextMenu
{
	public class ChartContextMenuCreation
	{
		private readonly IContext _context;

		public CursorInfo Position { get; }
		/// <summary>
		/// These view properties tolerate a null context: ViewInfo and Transform become null, and
		/// the pixel ratio and scale fall back to zero.
		/// </summary>
		public GeoViewInfo ViewInfo => _context?.ViewInfo;
		public PixelTransform Transform => _context?.Transform;
		public double PixelsPerProjectedUnit => Transform?.PixelsPerProjectedUnit ?? 0;
		public long DisplayScale => ViewInfo?.NominalScale ?? 0;
		RadContextMenu Menu { get; }

		/// <summary>
		/// Shows a single character as a RadGlyph icon.
		/// </summary>
		private static RadGlyph MakeIcon(char glyph) => new RadGlyph { Glyph = glyph.ToString() };

		/// <summary>
		/// Action overloads wrap the action in a RelayCommand and pass no command parameter.
		/// </summary>
		public void Add(char glyph, string text, Action action)
			=> Add(glyph, text, new RelayCommand(action), null);
		public void Add(object icon, string text, Action action)
			=> Add(icon, text, new RelayCommand(action), null);
		public void Add(string text, Action action)
			=> Add(text, new RelayCommand(action), null);

		public void Add(string text, ICommand command, object parameter = null)
			=> Add(null, text, command, parameter);

		public void Add(char glyph, string text, ICommand command, object parameter = null)
			=> Add(MakeIcon(glyph), text, command, parameter);
		
		/// <summary>
		/// A null icon, as passed by the text-only overloads, leaves the item without an icon.
		/// </summary>
		public void Add(object icon, string text, ICommand command, object parameter = null)
		{
			var item = new RadMenuItem
			{
				Header = text,
				Command = command,
				CommandParameter = parameter,
				Icon = icon,
			};
			Add(item);
		}

		public void Add(RadMenuItem item)
		{
			Menu.Items.Add(item);
		}

		/// <summary>
		/// Disable a command but leave it in the menu (probably greyed out)
		/// </summary>
		public void AddDisabled(string text)
		{
			var item = new RadMenuItem
			{
				Header = text,
				IsEnabled = false,
			};
			Add(item);
		}

		/// <summary>
		/// Each (text, action) pair becomes a child item with a RelayCommand; child items get no
		/// icon.
		/// </summary>
		public void AddSubMenu(string name, (string, Action)[] submenu)
		{
			var outer = new RadMenuItem {Header = name};
			foreach (var pair in submenu)
			{
				var innerItem = new RadMenuItem { Header = pair.Item1 ,Command = new RelayCommand(pair.Item2)};
				outer.Items.Add(innerItem);
			}
			Add(outer);
		}
		/// <summary>
		/// The third tuple element becomes the child's Icon, not its command parameter, so no
		/// parameter is set on the child commands.
		/// </summary>
		public void AddSubMenuWithIcons(string name, IEnumerable<(string, ICommand, object)> submenu)
		{
			var outer = new RadMenuItem {Header = name};
			foreach (var triple in submenu)
			{
				var innerItem = new RadMenuItem {Header = triple.Item1, Command = triple.Item2, Icon = triple.Item3 };
				outer.Items.Add(innerItem);
			}
			Add(outer);
		}

		/// <summary>
		/// Contributors can call this freely between groups, because the builder later drops a
		/// separator left at the end.
		/// </summary>
		public void AddSeparator()
		{
			// Not if the menu is empty.
			if (Menu.Items.IsEmpty)
				return;
			// Not if the last item is a separator.
			if (Menu.Items[Menu.Items.Count - 1] is RadMenuSeparatorItem)
				return;
			Add(new RadMenuSeparatorItem());
		}
		
		/// <summary>
		/// Internal; ChartContextMenuBuilder creates one for each menu opening.
		/// </summary>
		internal ChartContextMenuCreation(CursorInfo position, IContext context, RadContextMenu menu)
		{
			Position = position;
			_context = context;
			Menu = menu;
		}
	}
}
