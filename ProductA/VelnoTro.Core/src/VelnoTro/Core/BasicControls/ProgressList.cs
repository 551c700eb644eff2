/*
 * Shows a numbered list of steps in a group box, each with an optional progress bar and percentage
 * label, with the current step in bold. Adding or clearing items re-lays out the rows with
 * RefreshCoordinates, then VisualizeList updates text, fonts and progress. Callers move between
 * steps with MoveToNextStep or MoveToStepN and report the current step's percentage through
 * CurrentStepProgress.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

#endregion

namespace VelnoTro.Core.BasicControls
{
    public partial class ProgressList : UserControl
    {
        /// <summary>
        /// Set while RefreshCoordinates assigns Height, so the SizeChanged handler that this
        /// triggers skips VisualizeList.
        /// </summary>
        private bool _sizingFlag;

        private readonly List<ListItem> _l;

        readonly GroupBox _gb;

        private int _currentStepProgress;

        /// <summary>
        /// Zero-based index into _l of the current step.
        /// </summary>
        private int _currentStep;

        public ProgressList()
        {
            // _l and _gb are created before InitializeComponent because setting Size there raises
            // SizeChanged, whose handler already uses both.
            _l = new List<ListItem>();
            var gb = new GroupBox
                     {
                         Location = new Point(0, 0)
                     };
            _gb = gb;
            InitializeComponent();
            Controls.Add(_gb);
        }

        private void ResizeControl()
        {
            try
            {
                _gb.Width = Width - 6;
                _gb.Height = Height - 6;
                RefreshCoordinates();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Detaches each item's controls from the group box but leaves the items in _l; ClearItems
        /// empties the list afterwards.
        /// </summary>
        public void RemoveControls()
        {
            for (var i = 0; i < _l.Count; i++)
            {
                if (_l[i].ItemLabel != null)
                {
                    if (_gb.Controls.Contains(_l[i].ItemLabel))
                    {
                        _gb.Controls.Remove(_l[i].ItemLabel);
                    }

                    _l[i].ItemLabel = null;
                }

                if (_l[i].ItemProgressBar != null)
                {
                    if (_gb.Controls.Contains(_l[i].ItemProgressBar))
                    {
                        _gb.Controls.Remove(_l[i].ItemProgressBar);
                    }

                    _l[i].ItemProgressBar = null;
                }

                if (_l[i].Plbl != null)
                {
                    if (_gb.Controls.Contains(_l[i].Plbl))
                    {
                        _gb.Controls.Remove(_l[i].Plbl);
                    }

                    _l[i].Plbl = null;
                }
            }
        }

        private void VisualizeList()
        {
            _gb.Text = _text;

            if (_l == null)
            {
                return;
            }

            for (var i = 0; i < _l.Count; i++)
            {
                _l[i].ItemLabel.Text = (i + 1).ToString(CultureInfo.InvariantCulture) + ". " + _l[i].Text;
                _l[i].ItemLabel.Font = i == CurrentStep ? new Font(_l[i].ItemLabel.Font, FontStyle.Bold) : new Font(_l[i].ItemLabel.Font, FontStyle.Regular);
                
                if (_l[i].ProgressBarVisible)
                {
                    // Earlier steps show 100, the current one its reported progress and later ones
                    // 0: with step 2 at 40, items 0 and 1 get 100, item 2 gets 40 and item 3 gets
                    // 0.
                    if (i < _currentStep)
                    {
                        _l[i].ItemProgress = 100;
                    }

                    if (i == _currentStep)
                    {
                        _l[i].ItemProgress = _currentStepProgress;
                    }

                    if (i > _currentStep)
                    {
                        _l[i].ItemProgress = 0;
                    }
                }
            }

            // Processes pending window messages so the changes paint even while the caller keeps
            // the UI thread busy.
            Application.DoEvents();
        }


        public void ClearItems()
        {
            RemoveControls();
            _l.Clear();
            ResizeControl();

            CurrentStep = 0;

            VisualizeList();
        }

        public void AddItem(string itemText)
        {
            AddItem(itemText, false);
        }

        private int WidthPercent100
        {
            get
            {
                // The sample label must sit on the group box to get its autosized width, and that
                // width reserves the right-hand column for percentage labels.
                var l = new Label {AutoSize = true, Text = @"OOO%"};
                _gb.Controls.Add(l);

                var w = l.Width;

                _gb.Controls.Remove(l);

                return w;
            }
        }

        private void RefreshCoordinates()
        {
            // Rows start below the caption. A label advances posy by its height plus 5; a bar row
            // puts the bar at x 12, ending 6 pixels before the percentage label, and advances 24.
            // With 13-pixel labels and a bar only on the first item, the first label is at 22, the
            // bar at 40, the second label at 64, and posy ends at 82.
            var posy = 22;

            if (Width < 100)
            {
                Width = 100;
            }

            _gb.Location = new Point(0, 0);
            _gb.Width = Width - 6;

            for (var i = 0; i < _l.Count; i++)
            {
                _l[i].ItemLabel.Location = new Point(6, posy);
                posy = posy + _l[i].ItemLabel.Height + 5;

                if (_l[i].ProgressBarVisible)
                {
                    _l[i].Plbl.Location = new Point(_gb.Width - 6 - WidthPercent100, posy);

                    _l[i].ItemProgressBar.Location = new Point(12, posy);
                    _l[i].ItemProgressBar.Width = _l[i].Plbl.Location.X - 18;
                    _l[i].ItemProgressBar.Height = 16;
                    posy = posy + _l[i].ItemProgressBar.Height + 5 + 3;
                }
            }

            // The group box ends 10 pixels below the last row and the control 8 pixels below the
            // group box, giving 92 and 100 in the example above.
            _gb.Height = posy + 10;
            _gb.Width = Width - 2;

            _sizingFlag = true;
            Height = _gb.Height + 5 + 3;
            _sizingFlag = false;
        }

        public void AddItem(string itemText, bool progressBarVisible)
        {
            _l.Add(new ListItem(_gb, itemText, progressBarVisible));
            RefreshCoordinates();
            VisualizeList();
        }

        public void ResetProgress()
        {
            MoveToStepN(0);
        }

        public int CurrentStepProgress
        {
            get { return _currentStepProgress; }
            set
            {
                // Values outside 0 to 100 throw; a valid value is stored only when the current
                // step is an existing item, so with an empty list it is dropped.
                if ((value < 0) | (value > 100))
                {
                    throw new Exception("Progress value out of range");
                }

                if (_currentStep < _l.Count)
                {
                    _currentStepProgress = value;
                    _l[_currentStep].ItemProgress = _currentStepProgress;
                }

                Application.DoEvents();
            }
        }

        private int CurrentStep
        {
            get { return _currentStep; }
            set
            {
                // Zero is always accepted; other values must be valid indices, so with three items
                // a value of 3 shows a message box and leaves the step unchanged.
                if (((value != 0) && (value > _l.Count - 1)) | (value < 0))
                {
                    MessageBox.Show(@"Out of range");
                    return;
                }

                _currentStep = value;
                VisualizeList();
            }
        }

        public void MoveToStepN(int zeroBasedStep)
        {
            CurrentStep = zeroBasedStep;
        }

        public void MoveToNextStep()
        {
            // Progress resets before the move, so the next step starts at 0.
            _currentStepProgress = 0;
            CurrentStep++;
        }

        private void ProgressListSizeChanged(object sender, EventArgs e)
        {
            ResizeControl();

            // Skips the redraw when the resize came from RefreshCoordinates.
            if (_sizingFlag)
            {
                return;
            }
            
            VisualizeList();
        }

        private string _text = string.Empty;

        public override string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                VisualizeList();
            }
        }
    }
}
