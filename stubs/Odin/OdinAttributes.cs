// Stand-in for Odin Inspector (Sirenix.OdinInspector): the inspector attributes that src/ uses, empty (they only draw the editor).
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TitleAttribute : Attribute
    {
        /// <summary>
        /// This stub drops every argument, whereas Odin's attributes keep theirs in public members
        /// for its inspector drawers to read.
        /// </summary>
        public TitleAttribute(string title, string subtitle = null, bool horizontalLine = true) { }
    }

    public class ReadOnlyAttribute : Attribute { }

    public class ShowInInspectorAttribute : Attribute { }

    public class EnumPagingAttribute : Attribute { }

    public class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string group) { }
    }

    public class TitleGroupAttribute : Attribute
    {
        public TitleGroupAttribute(string title) { }
    }

    public class TabGroupAttribute : Attribute
    {
        public TabGroupAttribute(string tab) { }
    }

    public class HorizontalGroupAttribute : Attribute
    {
        public HorizontalGroupAttribute(string group, float width = 0) { }
        public float LabelWidth { get; set; }
    }

    public class SuffixLabelAttribute : Attribute
    {
        public SuffixLabelAttribute(string label) { }
    }

    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition) { }
        public ShowIfAttribute(string condition, object optionalValue) { }
    }

    public class ValueDropdownAttribute : Attribute
    {
        public ValueDropdownAttribute(string valuesGetter) { }
    }

    public class TableListAttribute : Attribute
    {
        public bool ShowPaging { get; set; }
        public bool ShowIndexLabels { get; set; }
        public bool DrawScrollView { get; set; }
    }

    public class TableColumnWidthAttribute : Attribute
    {
        public TableColumnWidthAttribute(int width, bool resizable = true) { }
    }
}

// Odin's serialization namespace: src/ only imports it, so it holds one type to exist.
namespace Sirenix.Serialization
{
    public class OdinSerializeAttribute : System.Attribute { }
}
