// Stand-in for the MediaPortal host (not MediaPortal itself): the skin controls the plug-ins use,
// each drawing itself on the host's form.
using System;
using System.Drawing;

namespace MediaPortal.GUI.Library
{
    /// <summary>Marks a window field that Load sets to the skin control of the same id.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SkinControlAttribute : Attribute
    {
        public SkinControlAttribute(int id)
        {
            ID = id;
        }

        public int ID { get; }
    }

    public abstract class GUIControl
    {
        public int GetID { get; set; }
        public int XPosition { get; set; }
        public int YPosition { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Visible { get; set; } = true;

        protected Rectangle Bounds => new Rectangle(XPosition, YPosition, Width, Height);

        public abstract void Render(Graphics graphics);
    }

    public class GUIImage : GUIControl
    {
        /// <summary>The image file, absolute or relative to the skin's Media folder; empty for none.</summary>
        public string FileName { get; private set; } = "";

        public void SetFileName(string fileName)
        {
            FileName = fileName ?? "";
        }

        public override void Render(Graphics graphics)
        {
            Image image = GUITextureManager.Load(FileName);
            if (image != null)
                graphics.DrawImage(image, Bounds);
            else
                graphics.DrawRectangle(Pens.DimGray, Bounds);
        }
    }

    public class GUILabelControl : GUIControl
    {
        public string Label { get; set; } = "";

        /// <summary>ARGB colour of the text, as MediaPortal's skins write it (0xAARRGGBB).</summary>
        public long TextColor { get; set; } = 0xFFFFFFFF;

        public override void Render(Graphics graphics)
        {
            using (var brush = new SolidBrush(Color.FromArgb(unchecked((int)TextColor))))
                graphics.DrawString(Label ?? "", GUIGraphicsContext.Font, brush, Bounds);
        }
    }

    public class GUITextScrollUpControl : GUIControl
    {
        public string Label { get; set; } = "";

        public override void Render(Graphics graphics)
        {
            graphics.DrawString(Label ?? "", GUIGraphicsContext.Font, Brushes.Gainsboro, Bounds);
        }
    }
}
