// Stand-in for the DevExpress helper types the MIS Detail Viewer uses (see README): not the vendor's
// code, only the members this project calls. Appearances, display formats, image collections,
// drawing helpers, the look-and-feel settings and the summary/unbound enums and events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Custom, None }

    public enum UnboundColumnType { Bound, Integer, Decimal, Object }

    public enum CustomSummaryProcess { Start, Calculate, Finalize }

    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);

    /// <summary>
    /// Raised for a Custom summary: once with Start, once per row with Calculate (Row, RowHandle
    /// and FieldValue set), once with Finalize; TotalValue is the result.
    /// </summary>
    public class CustomSummaryEventArgs : EventArgs
    {
        public object Item { get; set; }
        public CustomSummaryProcess SummaryProcess { get; set; }
        public object FieldValue { get; set; }
        public object TotalValue { get; set; }
        public object Row { get; set; }
        public int RowHandle { get; set; }
        public int GroupRowHandle { get; set; }
        public bool IsGroupSummary { get { return GroupRowHandle != 0; } }
        public bool IsTotalSummary { get { return GroupRowHandle == 0; } }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Skin settings; the stand-in paints one plain look whatever is chosen.</summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }
}

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public enum FormatType { None, Numeric, DateTime, Custom }

    public class FormatInfo
    {
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }

        /// <summary>"{0:N2}"-style composite strings are used as they are, "N2"-style ones wrapped.</summary>
        public string GetDisplayText(object value)
        {
            if (value == null) return "";
            if (String.IsNullOrEmpty(FormatString)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            // FormatType is never read here, so FormatString is applied even when FormatType is
            // None, whereas DevExpress ignores FormatString in that case and shows the value
            // unformatted.
            string format = FormatString.Contains("{") ? FormatString : "{0:" + FormatString + "}";
            return String.Format(CultureInfo.CurrentCulture, format, value);
        }
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceObject
    {
        private Color foreColor = Color.Empty, backColor = Color.Empty;
        private Font font;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = true; } }
        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = true; } }
        public Font Font { get { return font ?? Control.DefaultFont; } set { font = value; Options.UseFont = true; } }

        /// <summary>A copy to hand to a custom-draw handler, with the given font when none is set.</summary>
        public AppearanceObject Clone(Font defaultFont)
        {
            AppearanceObject copy = new AppearanceObject();
            copy.foreColor = foreColor;
            copy.backColor = backColor;
            copy.font = font ?? defaultFont;
            copy.Options.UseTextOptions = Options.UseTextOptions;
            copy.Options.UseForeColor = Options.UseForeColor;
            copy.Options.UseBackColor = Options.UseBackColor;
            copy.Options.UseFont = Options.UseFont;
            copy.TextOptions.HAlignment = TextOptions.HAlignment;
            return copy;
        }

        /// <summary>The colour to draw text with: the set one, else the control text colour.</summary>
        public Color GetForeColor()
        {
            return foreColor.IsEmpty ? SystemColors.ControlText : foreColor;
        }

        public void DrawBackground(GraphicsCache cache, Rectangle bounds)
        {
            using (Brush brush = new SolidBrush(backColor.IsEmpty ? SystemColors.Control : backColor))
                cache.Graphics.FillRectangle(brush, bounds);
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Font font, Brush foreBrush, StringFormat format)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0) return;
            cache.Graphics.DrawString(text, font, foreBrush, bounds, format);
        }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
        {
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;
            switch (TextOptions.HAlignment)
            {
                case HorzAlignment.Center: format.Alignment = StringAlignment.Center; break;
                case HorzAlignment.Far: format.Alignment = StringAlignment.Far; break;
            }
            using (Brush brush = new SolidBrush(GetForeColor()))
                DrawString(cache, text, bounds, Font, brush, format);
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    /// <summary>
    /// The images of an ImageCollection as kept in a resource: one PNG strip of square images side
    /// by side (each as wide as the strip is high), cut apart when loaded.
    /// </summary>
    [TypeConverter(typeof(ImageCollectionStreamerConverter))]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(byte[] data)
        {
            Images = new List<Image>();
            using (Bitmap strip = new Bitmap(new MemoryStream(data)))
            {
                int size = strip.Height;
                for (int x = 0; x + size <= strip.Width; x += size)
                    Images.Add(strip.Clone(new Rectangle(x, 0, size, size), PixelFormat.Format32bppArgb));
            }
        }

        public List<Image> Images { get; private set; }
    }

    public class ImageCollectionStreamerConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(byte[]) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            byte[] data = value as byte[];
            return data != null ? new ImageCollectionStreamer(data) : base.ConvertFrom(context, culture, value);
        }
    }

    public class ImageCollectionImages : IEnumerable
    {
        private readonly List<Image> images = new List<Image>();
        private readonly List<string> keys = new List<string>();

        public Image this[int index] { get { return images[index]; } }
        public Image this[string key] { get { int i = keys.IndexOf(key); return i >= 0 ? images[i] : null; } }
        public int Count { get { return images.Count; } }

        public void Add(Image image)
        {
            images.Add(image);
            keys.Add("");
        }

        public void SetKeyName(int index, string key)
        {
            keys[index] = key;
        }

        public IEnumerator GetEnumerator() { return images.GetEnumerator(); }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        private ImageCollectionStreamer imageStream;

        public ImageCollection() { Images = new ImageCollectionImages(); }

        public ImageCollection(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        public ImageCollectionImages Images { get; private set; }

        public ImageCollectionStreamer ImageStream
        {
            get { return imageStream; }
            set
            {
                imageStream = value;
                Images = new ImageCollectionImages();
                if (value != null)
                    foreach (Image image in value.Images)
                        Images.Add(image);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.Utils.Text
{
    public static class TextUtils
    {
        public static Size GetStringSize(Graphics g, string text, Font font)
        {
            return Size.Ceiling(g.MeasureString(text ?? "", font, PointF.Empty, StringFormat.GenericTypographic));
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache
    {
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; private set; }
    }

    /// <summary>What a painter draws: its bounds and the cache to draw with.</summary>
    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache != null ? Cache.Graphics : null; } }
    }

    public abstract class ObjectPainter
    {
        public abstract void DrawObject(ObjectInfoArgs e);
    }
}
