/*
 * Maps key combinations, including modifier flags, to callbacks and dispatches WinForms key events
 * to them. Registration wraps argumentless actions so each stored callback takes the event sender.
 * ProcessEvent looks up the event's full KeyData, so modifiers must match exactly.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DSContainer.Browser.Managers
{
    public class HotkeyManager : IEnumerable<KeyValuePair<Keys, HotkeyActionWithArgument>>
    {
        private Dictionary<Keys, HotkeyActionWithArgument> _actions;

        public HotkeyManager()
        {
            _actions = new Dictionary<Keys, HotkeyActionWithArgument>();
        }

        public void Add(Keys key, HotkeyAction action)
        {
            // The wrapper ignores its argument, and a null action is stored as null, so the key is
            // still claimed without running anything.
            _actions.Add(key, action != null ? new HotkeyActionWithArgument(_ => action()) : null);
        }

        public void Add(Keys key, HotkeyActionWithArgument action)
        {
            _actions.Add(key, action);
        }

        public void AddHotkey(Keys key, bool control, bool alt, bool shift, HotkeyAction action)
        {
            if (control)
            {
                key |= Keys.Control;
            }
            if (alt)
            {
                key |= Keys.Alt;
            }
            if (shift)
            {
                key |= Keys.Shift;
            }
            // Dictionary.Add throws if the same combination is registered twice.
            Add(key, action);
        }

        public bool ProcessEvent(object sender, KeyEventArgs e)
        {
            HotkeyActionWithArgument action;

            // KeyData holds key plus modifiers, e.g. Keys.S | Keys.Control, so Ctrl+S never
            // matches a plain S entry.
            if (!_actions.TryGetValue(e.KeyData, out action))
            {
                return false;
            }

            if (action != null)
            {
                action(sender);
            }

            // Any registered key is consumed, even one whose stored action is null.
            e.SuppressKeyPress = true;
            e.Handled = true;

            return true;
        }

        public IEnumerator<KeyValuePair<Keys, HotkeyActionWithArgument>> GetEnumerator()
        {
            return _actions.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _actions.GetEnumerator();
        }
    }
}
