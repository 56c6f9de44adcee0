/*
 * Holds one data set field as two strings: Value is the typed text, possibly with <...>
 * placeholder tags, and Output is Value with each tag replaced by its placeholder's text. Setting
 * Value runs Convert, which sets Output, which runs CheckIsValid and sets Error, which sets
 * IsInvalid. Each step raises its change event only on a real change. ToString cuts and pads
 * Output into the form that is sent.
 */
using GALSANIX.Classes.Placeholder;
using GALSANIX.Converter;
using GALSANIX.MVVM;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisFields
{
    [Serializable]
    [XmlInclude(typeof(IbisStringField))]
    [XmlInclude(typeof(IbisStringLtdField))]
    [XmlInclude(typeof(IbisNumericField))]
    [XmlInclude(typeof(IbisHexField))]
    public abstract class IbisFieldAbstract : BindableBase
    {
        /// <summary>
        /// A MaxLength of 0 means no limit, since CheckIsValid and ToString cut or flag only when
        /// it is positive. In this class MinLength and BlockLength are read only by Align.
        /// </summary>
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public int BlockLength { get; set; }
        public char Filler { get; set; }
        public IbisFieldAlignment Alignment { get; set; }

        [XmlIgnore]
        public Dictionary<string, PlaceholderAbstract> Placeholders { get; set; } = new Dictionary<string, PlaceholderAbstract>();

        protected string _output = "";
        public string Output
        {
            get
            {
                return this._output;
            }
            set
            {
                if (this._output.Equals(value))
                {
                    return;
                }
                this._output = value;
                this.CheckIsValid();
                this.OnPropertyChanged("Output");
            }
        }

        protected string _value = "";
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                if (this._value.Equals(value))
                {
                    return;
                }
                this._value = value;
                this.Convert();
                this.OnPropertyChanged("Value");
            }
        }

        protected string _error = "";
        public string Error
        {
            get
            {
                return this._error;
            }
            set
            {
                if (this._error.Equals(value))
                {
                    return;
                }
                this._error = value;
                this.IsInvalid = (value.Length > 0);
                this.OnPropertyChanged("Error");
            }
        }

        protected bool _isInvalid = false;
        public bool IsInvalid
        {
            get
            {
                return this._isInvalid;
            }
            set
            {
                if (this._isInvalid.Equals(value))
                {
                    return;
                }
                this._isInvalid = value;
                this.OnPropertyChanged("IsInvalid");
            }
        }

        protected IbisFieldAbstract()
        {
            
        }

        protected IbisFieldAbstract(string value, int length, int blockLength = 0, char filler = '\0', IbisFieldAlignment alignment = IbisFieldAlignment.ALIGN_LEFT)
            : this(value, length, length, blockLength, filler, alignment)
        {

        }

        protected IbisFieldAbstract(string value, int minLength, int maxLength, int blockLength = 0, char filler = '\0', IbisFieldAlignment alignment = IbisFieldAlignment.ALIGN_LEFT)
            : this()
        {
            // Value is assigned before the lengths, so the check its conversion triggers runs
            // while MaxLength is still 0 and flags no length. An empty value equals the initial
            // one and triggers nothing.
            this.Value = value;
            this.MinLength = minLength;
            this.MaxLength = maxLength;
            this.BlockLength = blockLength;
            this.Filler = filler;
            this.Alignment = alignment;
        }

        protected virtual void CheckIsValid()
        {
            this.Error = (this.Output.Length > this.MaxLength && this.MaxLength > 0) ? string.Format(Properties.Resources.IBIS_DATASET_ERROR_STRING_TOO_LONG, this.MaxLength) : "";
        }

        protected void Convert()
        {
            this.Output = this.Value;
            if (this.Value.Length == 0)
            {
                this.Placeholders.Clear();
                return;
            }
            // The lazy pattern takes each tag separately, so "<a><b>" gives two matches rather
            // than one spanning both.
            Regex rex = new Regex(@"\<.+?\>");
            foreach (Match match in rex.Matches(this.Value))
            {
                string placeholder = new PlaceholderShortcodeConverter().Convert(match.Value, null, null, new CultureInfo("de-DE")).ToString();
                // The converted tag, minus its first and last character, is split at '=' to give
                // the arguments for PlaceholderAbstract.GetInstance.
                string[] parameters = placeholder.Substring(1, placeholder.Length - 2).Split('=');
                // Only unknown tags get a new instance. A null result is cached too, and such a
                // tag stays in Output as typed. Entries for tags no longer in Value remain until
                // Value becomes empty.
                if (!this.Placeholders.ContainsKey(placeholder))
                {
                    this.Placeholders.Add(placeholder, PlaceholderAbstract.GetInstance(parameters));
                }
                if (this.Placeholders[placeholder] != null)
                {
                    this.Output = this.Output.Replace(match.Value, this.Placeholders[placeholder].ToString());
                }
            }
        }

        /// <summary>
        /// Refreshes each cached placeholder, then reconverts so Output shows their new text.
        /// </summary>
        public void Refresh()
        {
            foreach (KeyValuePair<string, PlaceholderAbstract> entry in this.Placeholders)
            {
                if (entry.Value != null)
                {
                    entry.Value.Refresh();
                }
            }
            this.Convert();
        }

        public override string ToString()
        {
            string output = this.Output;
            // Output is padded only if a filler is set and it is still shorter than MaxLength, so
            // with MaxLength 0 no padding happens.
            if (this.MaxLength > 0 && output.Length > this.MaxLength)
            {
                output = output.Substring(0, this.MaxLength);
            }
            if (this.Filler != '\0' && output.Length < this.MaxLength)
            {
                output = this.Align(output);
            }
            return output;
        }

        /// <summary>
        /// Checks the sent form, so a filler with a positive MinLength makes a field with empty
        /// Output count as non-empty.
        /// </summary>
        public bool IsEmpty()
        {
            return this.ToString().Length == 0;
        }

        private string Align(string content)
        {
            // The target length is MinLength. With a BlockLength and some content, it is instead
            // the next multiple of BlockLength at or above the larger of content length and
            // MinLength: content 5, MinLength 3 and BlockLength 4 give ceil(5/4) × 4 = 8.
            int length = (this.BlockLength > 0 && content.Length > 0) ? System.Convert.ToInt32(Math.Ceiling(decimal.Divide(Math.Max(content.Length, this.MinLength), this.BlockLength))) * this.BlockLength : this.MinLength;
            switch (this.Alignment)
            {
                case IbisFieldAlignment.ALIGN_RIGHT:
                    content = content.PadLeft(length, this.Filler);
                    break;
                case IbisFieldAlignment.ALIGN_LEFT:
                    content = content.PadRight(length, this.Filler);
                    break;
                case IbisFieldAlignment.ALIGN_CENTER:
                    // Half the gap, rounded down, goes on the right and the rest on the left, so
                    // "abc" at length 8 gets two fillers on the right and three on the left.
                    content = content.PadRight(content.Length + System.Convert.ToInt32(Math.Floor(decimal.Divide(length - content.Length, 2))), this.Filler);
                    content = content.PadLeft(length, this.Filler);
                    break;
            }
            return content;
        }
    }
}
