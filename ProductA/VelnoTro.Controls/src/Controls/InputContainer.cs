/*
 * Construction runs a fixed sequence: designer setup, then the overridable InitializeHolder and
 * InitializeInput, then placement of ActiveInput inside Holder and the mouse and focus bindings,
 * and finally the tag-change subscription and registration with InputsDispatcher. That sequence
 * runs in the base constructor, so the overrides execute before any derived constructor body.
 * Values are persisted through StringValue under IniFileSection, keyed by TagVelnotro, with a
 * sentinel that tells a missing key from a stored one. Changes reported through
 * InputTextChangedHandler reach both InputTextChanged subscribers and the dispatcher.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Utils;
using JetBrains.Annotations;

namespace VelnoTro.Controls
{
    /// <summary>
    /// Base for every input control: it builds a frame (Holder) holding one editing control
    /// (ActiveInput), registers itself with the inputs dispatcher and saves and loads its value by
    /// TagVelnotro.
    /// </summary>
    public abstract class InputContainer :
        AbstractInputContainer, IInputControl, ITaggedInput
    {
        #region Consts

        // ReSharper disable InconsistentNaming
        public const string NotInitializedValue = "!@#$IMPOSSIBLE_VALUE$#@!";
        // ReSharper restore InconsistentNaming

        #endregion

        #region Constructor

        protected InputContainer()
        {
            InitializeComponent();
            DoSetup();

            // A tag change refreshes the localized texts, so labels follow a tag assigned after
            // construction.
            TagChanged += InputContainerTagChanged;
            // Registration comes last, after the holder, the input and the bindings exist.
            InputsDispatcher.RegisterInputAsSubscriber(this);
        }

        #endregion

        #region EventHandlers

        void InputContainerTagChanged(object sender, string oldTag, string newTag)
        {
            AssignProperTexts();
        }

        #endregion

        #region Abstract and virtual methods

        public abstract void AssignProperTexts();

        public abstract void InitializeInput();

        protected virtual void InitializeHolder()
        {
        }

        #endregion

        #region InputContainer settings

        private void DoSetup()
        {
            InitializeHolder();

            // InitializeInput runs after InitializeHolder, so an override can rely on Holder. If
            // it leaves ActiveInput null, the input is not placed, and BindMouseEventsGeneric
            // skips it.
            InitializeInput();
            if (ActiveInput != null)
                SetupActiveInputControl();

            BindMouseEvents(InternalTaggedElementEvent,
                            InternalClearStatusLineEvent);
        }

        public virtual void SaveToFile([NotNull] cIni iniFile)
        {
            if (string.IsNullOrEmpty(TagVelnotro)) return;
            var sval = StringValue;
            // A value that is empty or only whitespace is not written; this call then leaves the
            // key untouched.
            if (sval.Trim() != "")
                iniFile.WriteValue(IniFileSection, TagVelnotro, sval);
        }

        public virtual void LoadFromFile([NotNull] cIni iniFile)
        {
            if (string.IsNullOrEmpty(TagVelnotro)) return;
            string defaultValue = DefaultStringValue();
            // The sentinel default tells a missing key apart from a key stored with an empty
            // value. Only a missing key falls back to DefaultStringValue.
            string iniValue = iniFile.ReadValue(IniFileSection, TagVelnotro, NotInitializedValue);
            if (iniValue == NotInitializedValue)
            {
                StringValue = defaultValue;
            }
            else
            {
                // The StringValue setter may reject a stored value; any exception falls back to
                // the default instead of stopping the load.
                try
                {
                    StringValue = iniValue;
                }
                catch
                {
                    StringValue = defaultValue;
                }
            }
        }

        public bool EditEnabled
        {
            get
            {
                // Without an editing control the container reports itself editable and ignores
                // assignments.
                return ActiveInput == null || ActiveInput.Enabled;
            }
            set
            {
                if (null != ActiveInput)
                    ActiveInput.Enabled = value;
            }
        }

        #endregion

        #region ActiveInput Container logic

        protected virtual void SetupActiveInputControl()
        {
            ActiveInput.Location = new Point(0, 0);
            ActiveInput.Parent = Holder;
            // The comparison uses the exact type name, so only a control whose type is named
            // CheckBox keeps its own margin. Every other input is stretched edge to edge.
            if (ActiveInput.GetType().Name != "CheckBox")
                ActiveInput.Margin = new Padding(0);
            ActiveInput.Dock = DockStyle.Fill;
        }

        #endregion

        #region Parent module

        protected string ParentModuleTag()
        {
            return ParentModuleTagAtCreation;
        }

        [Browsable(false)]
        [CanBeNull]
        public IModule AssignedParentModule
        {
            get
            {
                return ParentModule;
            }
        }

        public virtual void SetParentModule(IModule m)
        {
            ParentModule = m;
        }

        #endregion

        #region Utils

        protected string GetLocalizedString(string tagName)
        {
            return GetLocalizedString(tagName, "label");
        }

        protected string GetLocalizedString(string tagName, string tagType)
        {
            string moduleTag = ParentModuleTag();
            return TEXT.GetProperFieldAttribute(tagName, tagType, moduleTag);
        }

        public string HintText
        {
            get
            {
                // Reads the "hint" attribute of this input's tag on each access, so the status
                // text follows tag changes.
                return TEXT.GetProperFieldAttribute(TagVelnotro, "hint", ParentModuleTagAtCreation);
            }
        }

        #endregion

        #region Input behavior

        public static Icon GetExclamationIcon()
        {
            Bitmap bm = new Bitmap(Properties.Resources.exclamation16);
            return Icon.FromHandle(bm.GetHicon());
        }

        public virtual void SetErrorCondition()
        {
            // The 16-pixel right margin leaves room beside the input for the error provider's
            // icon.
            ActiveInput.Margin = new Padding(0, 0, 16, 0);
            _ep.Icon = GetExclamationIcon();
            _ep.SetError(ActiveInput, "!");
            ActiveInput.BackColor = Color.Red;
        }

        public virtual void SetErrorCondition([NotNull] string msg)
        {
        }

        public virtual void ClearErrorCondition()
        {
            // Undoes SetErrorCondition: removes the icon, the reserved margin and the red
            // background.
            _ep.Clear();
            ActiveInput.Margin = new Padding(0);
            ActiveInput.BackColor = SystemColors.Window;
        }

        public void SetHilite(bool value)
        {
        }

        #endregion

        #region Events

        public event EventHandler InputTextChanged;

        public void InputTextChangedHandler(object sender, EventArgs e)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            var inputTextChanged = InputTextChanged;
            if (inputTextChanged != null)
            {
                inputTextChanged(sender, e);
            }

            // The dispatcher is notified even when nothing subscribes to InputTextChanged.
            InputsDispatcher.InputsChanged(this);
        }

        public virtual void BindMouseEvents(EventHandler taggedElementEvent,
                                            EventHandler clearStatusLineEvent)
        {
            // Both the container and ActiveInput are bound, so entering either one shows the hint.
            // LabelledInputContainer binds its label separately.
            BindMouseEventsGeneric(this, taggedElementEvent,
                                   clearStatusLineEvent);
            BindControlMouseEvents(taggedElementEvent,
                                   clearStatusLineEvent);
        }

        public virtual void BindControlMouseEvents(EventHandler taggedElementEvent,
                                                   EventHandler clearStatusLineEvent)
        {
            BindMouseEventsGeneric(ActiveInput, taggedElementEvent,
                                   clearStatusLineEvent);
        }

        public static void BindMouseEventsGeneric(Control c,
                                                  EventHandler taggedElementEvent,
                                                  EventHandler clearStatusLineEvent)
        {
            if (c == null) return;
            // Keyboard focus and mouse hover both show the hint; leaving by either route clears
            // the status line.
            c.Enter += taggedElementEvent;
            c.MouseEnter += taggedElementEvent;
            c.MouseLeave += clearStatusLineEvent;
            c.Leave += clearStatusLineEvent;
        }

        protected void InternalTaggedElementEvent(object sender,
                                                  EventArgs e)
        {
            // An untagged input has no hint, so the status line is left as it is.
            if (string.IsNullOrEmpty(TagVelnotro)) return;
            SetModuleStatusText(HintText);
        }

        protected void InternalClearStatusLineEvent(object sender,
                                                    EventArgs e)
        {
            SetModuleStatusText(string.Empty);
        }

        #endregion

        #region Utility

        public static bool IsVelnotroInputControl(Control c)
        {
            // The interface is found by its simple name through reflection, so any interface named
            // IInputControl matches, whatever its namespace.
            return null != c.GetType().GetInterface("IInputControl");
        }

        [CanBeNull]
        public static InputContainer FindParentInput(Control c)
        {
            // The search starts at the parent, so c itself is never returned. It stops at the
            // first input control or at the top-level control, and returns null when that top
            // control is not an input.
            if (null == c.Parent) return null;
            Control p = c.Parent;
            while (!IsVelnotroInputControl(p) & p.Parent != null)
            {
                p = p.Parent;
            }
            return IsVelnotroInputControl(p) ? (InputContainer)p : null;
        }

        #endregion

        #region Data members
        public Control ActiveInput; //Элемент ввода

        protected Control Holder; //Контейнер с рамкой. Элемент ввода - его потомок
        readonly ErrorProvider _ep = new ErrorProvider();
        protected IModule ParentModule;
        #endregion


        #region Windows.Forms conatiner's logic

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The maximum size caps every container at 23 pixels high and 1000 wide.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // InputContainer
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            MaximumSize = new Size(1000, 23);
            Name = "InputContainer";
            ResumeLayout(false);
        }

        #region Implementation of IInputControl

        string IInputControl.Name
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// IInputControl.Enabled toggles the whole container, unlike EditEnabled, which toggles
        /// only ActiveInput.
        /// </summary>
        bool IInputControl.Enabled
        {
            get
            {
                return Enabled;
            }

            set
            {
                Enabled = value;
            }
        }

        event KeyEventHandler IInputControl.KeyDown
        {
            add
            {
                KeyDown += value;
            }

            remove
            {
                KeyDown -= value;
            }
        }

        #endregion

        #endregion
    }
}
