/*
 * Base for data sets that read incoming responses. Match converts the raw text back with
 * FormatBack, runs ResponsePattern over it and stores the result in ResponseMatch. HandleResponse
 * then copies the matched text into the fields, and a positive count means the data was
 * recognised.
 */
using GALSANIX.Classes.IbisFields;
using GALSANIX.Converter;
using System;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace GALSANIX.Classes.IbisDataSets
{
    [Serializable]
    [XmlInclude(typeof(IbisDS120))]
    [XmlInclude(typeof(IbisDS1201))]
    [XmlInclude(typeof(IbisDS130))]
    [XmlInclude(typeof(IbisDS1301))]
    public abstract class IbisDataSetResponseAbstract : IbisDataSetAbstract
    {
        [XmlIgnore]
        public abstract string ResponsePattern { get; }

        [XmlIgnore]
        public override bool IsResponse { get { return true; } }

        [XmlIgnore]
        public abstract override string Content { get; }

        [XmlIgnore]
        protected abstract override string Prefix { get; }

        protected Match ResponseMatch { get; set; }

        protected IbisDataSetResponseAbstract() : base()
        {

        }

        protected IbisDataSetResponseAbstract(bool createDefault) : base(createDefault)
        {

        }

        /// <summary>
        /// Reads ResponseMatch, so it must run after Match has set it. Each capture's text after
        /// the prefix goes to the field of the same index, cut to that field's MaxLength: prefix
        /// "h", MaxLength 3 and capture "h123x" give "123". A capture shorter than prefix plus
        /// MaxLength makes Substring throw.
        /// </summary>
        protected virtual int HandleResponse()
        {
            if (!this.ResponseMatch.Success || this.Fields.Count == 0)
            {
                return 0;
            }
            for (var i = 0; i < this.ResponseMatch.Captures.Count; i++)
            {
                this.Fields[i].Output = this.ResponseMatch.Captures[i].Value.Substring(Prefix.Length, this.Fields[i].MaxLength);
            }
            return this.ResponseMatch.Captures.Count;
        }

        public virtual bool Match(string data)
        {
            data = this.FormatBack(data);
            this.ResponseMatch = Regex.Match(data, this.ResponsePattern);
            return this.HandleResponse() > 0;
        }
    }
}
