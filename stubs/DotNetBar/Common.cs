// Stand-in for DevComponents DotNetBar: the enums and the style objects (ElementStyle, ItemStyle,
// colour blends, colour schemes) that the forms set. Style values are kept; the controls use the
// colours they can show with Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    public enum eBarType { Toolbar, MenuBar, StatusBar, DockWindow }
    [Flags]
    public enum eBorderSide { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, All = 15 }
    public enum eBorderType { None, SingleLine, DoubleLine, Raised, Sunken, Etched, Bump }
    public enum eButtonColor { Flat, Office2007WithBackground, BlueWithBackground, OrangeWithBackground, BlueOrb, MagentaWithBackground, Orange, Blue }
    public enum eButtonStyle { Default, TextOnlyAlways, ImageAndText }
    public enum eCheckBoxStyle { CheckBox, RadioButton }
    public enum eColorSchemePart
    {
        None, BarBackground, BarBackground2, BarDockedBackground, BarDockedBackground2, BarDockedBorder,
        ItemPressedBackground, ItemPressedBackground2, ItemText, PanelBackground, PanelBackground2,
        PanelBorder, PanelText
    }
    public enum eCornerType { Inherit, Square, Rounded, Diagonal }
    public enum eDockSide { None, Left, Right, Top, Bottom, Document }
    public enum eDotNetBarStyle { OfficeXP, Office2000, Office2003, VS2005, Office2007, StyleManagerControlled }
    public enum eGrabHandleStyle { None, Single, Double, Flat, Office2003, ResizeHandle }
    public enum eHorizontalItemsAlignment { Left, Center, Right }
    public enum eHotTrackingStyle { Default, None, Image, Color }
    public enum eImagePosition { Left, Right, Top, Bottom }
    public enum eOrientation { Horizontal, Vertical }
    public enum eSplitterStyle { Office2003, Office2007, Mozilla }
    public enum eStyleBorderType { None, Solid, Dash, Dot, DashDot, DashDotDot, Double, Etched }
    public enum eStyleTextAlignment { Near, Center, Far }
    public enum eTabLayoutType { FitContainer, FixedWithNavigationBox, MultilineNoNavigationBox, MultilineWithNavigationBox }
    public enum eTabStripStyle { Flat, Office2003, OneNote, VS2005, Office2007Document, Office2007Dock }
    public enum eTooltipColor { Default, Blue, Yellow, Green, Silver, Red, Magenta, Orange, Lemon, Gray }

    /// <summary>A colour that may come from the colour scheme (ColorSchemePart) or be given directly.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
        /// <summary>
        /// Alpha is stored, but GetColor never applies it, so the colour keeps its own alpha. In
        /// DotNetBar, the Alpha setting makes the colour translucent.
        /// </summary>
        public int Alpha { get; set; } = 255;

        /// <summary>The colour to paint with: the given colour, else the scheme part's colour.</summary>
        public Color GetColor()
        {
            if (!Color.IsEmpty) return Color;
            return ColorScheme.GetColor(ColorSchemePart);
        }
    }

    /// <summary>The style of a PanelEx or TabControlPanel (Style property).</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
        public StringAlignment LineAlignment { get; set; } = StringAlignment.Center;
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public eBorderSide BorderSide { get; set; } = eBorderSide.All;
        public int BorderWidth { get; set; } = 1;
        public int GradientAngle { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public Font Font { get; set; }
        public bool WordWrap { get; set; }
        public Image BackgroundImage { get; set; }
    }

    /// <summary>The style of a tree node, a panel's background or a control's border.</summary>
    [ToolboxItem(false)]
    public class ElementStyle : Component
    {
        public ElementStyle() { }
        public ElementStyle(Color textColor) { TextColor = textColor; }

        public string Name { get; set; }
        public string Class { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public int BackColorGradientAngle { get; set; }
        public Color BorderColor { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public Color BorderBottomColor { get; set; }
        public Color BorderLeftColor { get; set; }
        public Color BorderRightColor { get; set; }
        public Color BorderTopColor { get; set; }
        public eColorSchemePart BorderBottomColorSchemePart { get; set; }
        public eColorSchemePart BorderLeftColorSchemePart { get; set; }
        public eColorSchemePart BorderRightColorSchemePart { get; set; }
        public eColorSchemePart BorderTopColorSchemePart { get; set; }
        public eStyleBorderType Border { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public int BorderWidth { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderTopWidth { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
        public Color TextColor { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public Font Font { get; set; }
        public bool WordWrap { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingBottom { get; set; }

        /// <summary>The background colour to paint, Empty when none is set.</summary>
        public Color GetBackColor()
        {
            if (!BackColor.IsEmpty) return BackColor;
            if (BackColorSchemePart != eColorSchemePart.None) return ColorScheme.GetColor(BackColorSchemePart);
            return Color.Empty;
        }

        public Color GetTextColor()
        {
            if (!TextColor.IsEmpty) return TextColor;
            if (TextColorSchemePart != eColorSchemePart.None) return ColorScheme.GetColor(TextColorSchemePart);
            return Color.Empty;
        }
    }

    /// <summary>One stop of a colour gradient.</summary>
    public class BackgroundColorBlend
    {
        public BackgroundColorBlend() { }
        public BackgroundColorBlend(Color color, float position) { Color = color; Position = position; }
        public Color Color { get; set; }
        public float Position { get; set; }
    }

    public class BackgroundColorBlendCollection : List<BackgroundColorBlend> { }

    /// <summary>The colours of a tab control (TabControl.ColorScheme), and the Office 2007 blue
    /// colours that the scheme parts stand for.</summary>
    public class ColorScheme
    {
        public Color TabBackground { get; set; }
        public Color TabBackground2 { get; set; }
        public BackgroundColorBlendCollection TabItemBackgroundColorBlend { get; } = new BackgroundColorBlendCollection();
        public BackgroundColorBlendCollection TabItemHotBackgroundColorBlend { get; } = new BackgroundColorBlendCollection();
        public BackgroundColorBlendCollection TabItemSelectedBackgroundColorBlend { get; } = new BackgroundColorBlendCollection();

        /// <summary>
        /// Each scheme part gives one fixed colour here, whatever bar style is chosen, and any part
        /// not listed gives Color.Empty. In DotNetBar, the scheme colours follow the chosen style
        /// and colour table.
        /// </summary>
        public static Color GetColor(eColorSchemePart part)
        {
            switch (part)
            {
                case eColorSchemePart.BarBackground:
                case eColorSchemePart.BarDockedBackground:
                case eColorSchemePart.PanelBackground: return Color.FromArgb(227, 239, 255);
                case eColorSchemePart.BarBackground2:
                case eColorSchemePart.BarDockedBackground2:
                case eColorSchemePart.PanelBackground2: return Color.FromArgb(175, 210, 255);
                case eColorSchemePart.BarDockedBorder:
                case eColorSchemePart.PanelBorder: return Color.FromArgb(101, 147, 207);
                case eColorSchemePart.ItemPressedBackground: return Color.FromArgb(248, 181, 106);
                case eColorSchemePart.ItemPressedBackground2: return Color.FromArgb(251, 140, 60);
                case eColorSchemePart.ItemText:
                case eColorSchemePart.PanelText: return Color.FromArgb(21, 66, 139);
                default: return Color.Empty;
            }
        }
    }
}
