using System;

namespace Commons.Attributes
{
    /// <summary>
    /// A display text for an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TextAttribute : Attribute
    {
        public TextAttribute(string text)
        {
            this.Text = text;
        }

        public string Text { get; private set; }
    }

    /// <summary>
    /// A description of an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string description)
        {
            this.Description = description;
        }

        public string Description { get; private set; }
    }
}
