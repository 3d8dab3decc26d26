using System;
using System.Text;
using System.Windows.Forms;

namespace DigitalForensics.Controls
{
    #region Numeric library event goodies

    public delegate void NumberChangedHandler(object sender,EventArgs e);

    #endregion
 
    /// <summary>
    /// A text box that accepts and shows whole numbers.
    /// </summary>
    [System.ComponentModel.DefaultEvent("NumberChanged")]
    public class NumericTextBox:System.Windows.Forms.TextBox
    {
        /// <summary>
        /// The number changed event
        /// </summary>
        public event NumberChangedHandler NumberChanged;

        /// <summary>
        /// The full long range by default, so nothing is clamped until Minimum or Maximum is set.
        /// </summary>
        private long minimum = Int64.MinValue, maximum = Int64.MaxValue;
        private bool thousandsSeparator = false;

        /// <summary>
        /// Gets or sets the number in the textbox
        /// </summary>
        public long Number
        {
          get
          {
            // Keeps digits, plus a minus only before the first digit. "-1,000" reads -1000, "12.5"
            // reads 125 and "1-2" reads 12.
            StringBuilder cleanedNumber = new StringBuilder();
            foreach (char c in this.Text)
            {
              if (Char.IsDigit(c))
              {
                cleanedNumber.Append(c);
              }
              else if (c == '-' && cleanedNumber.Length == 0)
              {
                cleanedNumber.Append(c);
              }
            }
            long retNumber;
            // Empty text, a lone "-" or more digits than a long holds all read as 0.
            if (!Int64.TryParse(cleanedNumber.ToString(), out retNumber))
            {
              retNumber = 0;
            }
            return retNumber;
          }
          set
          {
            // Clamped before display, e.g. with Minimum 10 a typed 3 shows as 10.
            if (value < minimum) value = minimum;
            if (value > maximum) value = maximum;
            if (thousandsSeparator)
            {
              // With 1234567 this shows "1,234,567"; the separator follows the current culture.
              this.Text = string.Format( "{0:#,0}", value );
            }
            else
            {
              this.Text = string.Format( "{0}", value );
            }
          }
        }

        /// <summary>
        /// The minimum value allowed for the number
        /// </summary>
        public long Minimum
        {
            get { return minimum; }
            set
            {
                if (value > maximum)
                {
                    throw new ArgumentOutOfRangeException();
                }
                else
                {
                    minimum = value;
                    // Reapplies the new bound and the current format to the text already shown.
                    Number = Number;
                }
            }
        }

        /// <summary>
        /// The maximum value allowed for the number
        /// </summary>
        public long Maximum
        {
            get { return maximum; }
            set
            {
                if (value < minimum)
                {
                    throw new ArgumentOutOfRangeException();
                }
                else
                {
                    maximum = value;
                    Number = Number;
                }
            }
        }

        /// <summary>
        /// Whether to show the number padded with thousand separators
        /// </summary>
        public bool ThousandsSeparator
        {
            get { return thousandsSeparator; }
            set
            {
                if (thousandsSeparator != value)
                {
                    thousandsSeparator = value;
                    // Reformats the same value with or without separators; NumberChanged is raised
                    // although the number is unchanged.
                    Number = this.Number;
                    OnNumberChanged();
                }
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Runs first, so KeyPress handlers see every key before this filter.
            base.OnKeyPress(e);
            string stringval = e.KeyChar.ToString();
            // '.' is accepted here but dropped by the Number getter, so "1.5" becomes 15.
            if (Char.IsDigit(e.KeyChar))
            {
                // Digits are OK
            }
            else if (e.KeyChar == '-')
            {
                // - is OK
            }
            else if (thousandsSeparator && e.KeyChar == ',')
            {
                // Allowed thousands separator
            }
            else if (e.KeyChar == '.')
            {
                // . is OK
            }
            else if (e.KeyChar == 8)
            {
                // backspace is OK
            }
            else if ((Control.ModifierKeys & (Keys.Control | Keys.Alt)) != 0)
            {
                // Ctrl+anything or Alt+anything is OK for shortcuts
            }
            else if (e.KeyChar == '\r')
            {
                // Enter will reformat the number
                this.Number = this.Number;
                // Raised on every Enter even if the value did not change; setting Text alone does
                // not raise it.
                OnNumberChanged();
                // Keeps the Enter character out of the text box.
                e.Handled = true;
            }
            else
            {
                // Any other key is not okay
                e.Handled = true;
            }
        }

        /// <summary>
        /// Leaving the box commits the text: it is clamped, reformatted and NumberChanged is
        /// raised.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Number = Number;
            OnNumberChanged();
        }

        /// <summary>
        /// Use to raise the NumberChanged event
        /// </summary>
        private void OnNumberChanged()
        {
            // Null when nothing has subscribed.
            if (NumberChanged != null)
            {
                NumberChanged(this, new EventArgs());
            }
        }

    }
}
