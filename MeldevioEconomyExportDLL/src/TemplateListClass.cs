/*
 * Holds a template's name and creator, with a subclass that also carries a linked export object.
 * Each class offers a typed Clone beside its ICloneable one.
 */
using System;

namespace Meldevio.Economy.ExportDLL
{
    public class TemplateListClass : ICloneable
    {
        #region ICloneabel Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        public TemplateListClass Clone()
        {
            // MemberwiseClone makes a shallow copy, so reference-typed members point to the same
            // objects as the source.
            return (TemplateListClass)MemberwiseClone();
        }

        public string Name { get; set; }

        public TemplateDB.UserCreated CreatedBy { get; set; }
    }

    public class TemplateLinkClass : TemplateListClass, ICloneable
    {
        #region ICloneabel Members

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        /// <summary>
        /// The new modifier hides the base Clone so callers holding this type get a
        /// TemplateLinkClass back without a cast.
        /// </summary>
        public new TemplateLinkClass Clone()
        {
            return (TemplateLinkClass)MemberwiseClone();
        }

        public EconomyExportBase TemplateLink { get; set; }
    }
}
