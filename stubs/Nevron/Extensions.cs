// Stand-in for Nevron Diagram for .NET: Nevron.Diagram.Extensions (image export, printing,
// loading of persistent documents) and the types of Nevron.Serialization they use.
// Written from the plug-in's calls only; it holds what the plug-in uses and plain helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.Serialization;

namespace Nevron.Serialization
{
    public enum PersistencyFormat
    {
        Binary
    }

    /// <summary>One stored object of a persistent document.</summary>
    public class NPersistentSection
    {
        readonly object m_oObject;

        internal NPersistentSection(object obj)
        {
            m_oObject = obj;
        }

        public object Object
        {
            get { return m_oObject; }
        }
    }

    public class NPersistentSectionCollection : IEnumerable
    {
        readonly List<NPersistentSection> m_oSections = new List<NPersistentSection>();

        internal NPersistentSectionCollection()
        {
        }

        public void Clear()
        {
            m_oSections.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return m_oSections.GetEnumerator();
        }

        internal void Add(NPersistentSection section)
        {
            m_oSections.Add(section);
        }
    }

    /// <summary>The sections read by the last load.</summary>
    public class NPersistentDocument
    {
        readonly NPersistentSectionCollection m_oSections = new NPersistentSectionCollection();

        internal NPersistentDocument()
        {
        }

        public NPersistentSectionCollection Sections
        {
            get { return m_oSections; }
        }
    }

    /// <summary>Serializer settings: the assemblies searched first for stored type names.</summary>
    public class NSerializer
    {
        Assembly[] m_oAssemblies = new Assembly[0];

        internal NSerializer()
        {
        }

        public Assembly[] Assemblies
        {
            internal get { return m_oAssemblies; }
            set { m_oAssemblies = value ?? new Assembly[0]; }
        }
    }
}

namespace Nevron.Diagram.Extensions
{
    /// <summary>
    /// Renders a drawing document to an image: the whole drawing (its auto bounds, not a view's
    /// viewport), one pixel a world unit, on white.
    /// </summary>
    public class NImageExporter
    {
        readonly NDrawingDocument m_oDocument;

        public NImageExporter(NDrawingDocument document)
        {
            m_oDocument = document;
        }

        public Bitmap RenderToBitmap()
        {
            NRectangleF bounds = m_oDocument.ComputeAutoBounds();
            int width = Math.Max(1, (int)Math.Ceiling(bounds.Width));
            int height = Math.Max(1, (int)Math.Ceiling(bounds.Height));
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.TranslateTransform(-bounds.X, -bounds.Y);
                NPainter.PaintDocument(graphics, m_oDocument);
            }
            return bitmap;
        }

        /// <summary>
        /// GDI+ has no encoder for Emf, Wmf and Exif (Bitmap.Save would write PNG data under
        /// those names). Emf and Wmf are therefore written as metafiles holding the rendered
        /// picture in one StretchDIBits record; Exif, a JPEG stream, is written as JPEG.
        /// </summary>
        public void SaveToImageFile(string fileName, ImageFormat format)
        {
            using (Bitmap bitmap = RenderToBitmap())
            {
                if (format.Equals(ImageFormat.Emf) || format.Equals(ImageFormat.Wmf))
                    WriteMetafile(fileName, bitmap, format.Equals(ImageFormat.Emf));
                else if (format.Equals(ImageFormat.Exif))
                    bitmap.Save(fileName, ImageFormat.Jpeg);
                else
                    bitmap.Save(fileName, format);
            }
        }

        /// <summary>An EMF or a placeable WMF (96 units an inch) drawing bitmap with SRCCOPY.</summary>
        static void WriteMetafile(string fileName, Bitmap bitmap, bool enhanced)
        {
            const int SRCCOPY = 0x00CC0020;
            int width = bitmap.Width;
            int height = bitmap.Height;

            // A bottom-up 24-bit DIB: BITMAPINFOHEADER, then the rows from the last one up
            int stride = (width * 3 + 3) & ~3;
            byte[] bits = new byte[stride * height];
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            for (int y = 0; y < height; y++)
                Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)(height - 1 - y) * data.Stride), bits, y * stride, width * 3);
            bitmap.UnlockBits(data);

            using (BinaryWriter writer = new BinaryWriter(File.Create(fileName)))
            {
                if (enhanced)
                {
                    int stretchSize = 80 + 40 + bits.Length;
                    // EMR_HEADER: bounds in pixels, frame in 0.01 mm, reference device of 96 dpi
                    writer.Write(1); writer.Write(108);
                    writer.Write(0); writer.Write(0); writer.Write(width - 1); writer.Write(height - 1);
                    writer.Write(0); writer.Write(0); writer.Write(width * 2540 / 96); writer.Write(height * 2540 / 96);
                    writer.Write(0x464D4520); writer.Write(0x10000); writer.Write(108 + stretchSize + 20); writer.Write(3);
                    writer.Write((short)1); writer.Write((short)0);
                    writer.Write(0); writer.Write(0); writer.Write(0);
                    writer.Write(960); writer.Write(960); writer.Write(254); writer.Write(254);
                    writer.Write(0); writer.Write(0); writer.Write(0);
                    writer.Write(254000); writer.Write(254000);
                    // EMR_STRETCHDIBITS
                    writer.Write(81); writer.Write(stretchSize);
                    writer.Write(0); writer.Write(0); writer.Write(width - 1); writer.Write(height - 1);
                    writer.Write(0); writer.Write(0); writer.Write(0); writer.Write(0); writer.Write(width); writer.Write(height);
                    writer.Write(80); writer.Write(40); writer.Write(120); writer.Write(bits.Length);
                    writer.Write(0); writer.Write(SRCCOPY); writer.Write(width); writer.Write(height);
                    WriteDibHeader(writer, width, height, bits.Length);
                    writer.Write(bits);
                    // EMR_EOF
                    writer.Write(14); writer.Write(20); writer.Write(0); writer.Write(16); writer.Write(20);
                }
                else
                {
                    // Placeable header with its checksum (XOR of its first ten words)
                    short[] placeable = { unchecked((short)0xCDD7), unchecked((short)0x9AC6), 0, 0, 0, (short)width, (short)height, 96, 0, 0 };
                    short checksum = 0;
                    foreach (short word in placeable)
                    {
                        writer.Write(word);
                        checksum ^= word;
                    }
                    writer.Write(checksum);
                    int stretchWords = (28 + 40 + bits.Length) / 2;
                    // META header: sizes in words
                    writer.Write((short)1); writer.Write((short)9); writer.Write((short)0x0300);
                    writer.Write(9 + 5 + 5 + stretchWords + 3); writer.Write((short)0); writer.Write(stretchWords); writer.Write((short)0);
                    // SETWINDOWORG, SETWINDOWEXT (y before x)
                    writer.Write(5); writer.Write((short)0x020B); writer.Write((short)0); writer.Write((short)0);
                    writer.Write(5); writer.Write((short)0x020C); writer.Write((short)height); writer.Write((short)width);
                    // STRETCHDIB: rop, usage, source h w y x, destination h w y x, DIB
                    writer.Write(stretchWords); writer.Write((short)0x0F43); writer.Write(SRCCOPY); writer.Write((short)0);
                    writer.Write((short)height); writer.Write((short)width); writer.Write((short)0); writer.Write((short)0);
                    writer.Write((short)height); writer.Write((short)width); writer.Write((short)0); writer.Write((short)0);
                    WriteDibHeader(writer, width, height, bits.Length);
                    writer.Write(bits);
                    // EOF
                    writer.Write(3); writer.Write((short)0);
                }
            }
        }

        static void WriteDibHeader(BinaryWriter writer, int width, int height, int imageSize)
        {
            writer.Write(40); writer.Write(width); writer.Write(height);
            writer.Write((short)1); writer.Write((short)24);
            writer.Write(0); writer.Write(imageSize);
            writer.Write(3780); writer.Write(3780); writer.Write(0); writer.Write(0);
        }
    }

    /// <summary>
    /// Prints a drawing document on one page (fitted by SinglePageLayout) or tiled at its own
    /// size over as many pages as it needs. One world unit prints as 1/96 inch.
    /// </summary>
    public class NPrintManager
    {
        readonly NDrawingDocument m_oDocument;
        CanvasLayout m_eSinglePageLayout = CanvasLayout.Normal;
        bool m_bPrintOnSinglePage;
        readonly PageSettings m_oPageSettings = new PageSettings();

        public NPrintManager(NDrawingDocument document)
        {
            m_oDocument = document;
        }

        public CanvasLayout SinglePageLayout
        {
            internal get { return m_eSinglePageLayout; }
            set { m_eSinglePageLayout = value; }
        }

        public bool PrintOnSinglePage
        {
            internal get { return m_bPrintOnSinglePage; }
            set { m_bPrintOnSinglePage = value; }
        }

        /// <summary>
        /// A print document that reads this manager's settings each time it prints. The pages
        /// come from the printer, so without a valid printer this throws InvalidPrinterException.
        /// </summary>
        public NPrintDocument CreatePrintDocument()
        {
            if (!m_oPageSettings.PrinterSettings.IsValid)
                throw new InvalidPrinterException(m_oPageSettings.PrinterSettings);
            return new NPrintDocument(this);
        }

        public void ShowPageSetup()
        {
            using (PageSetupDialog dialog = new PageSetupDialog())
            {
                dialog.PageSettings = m_oPageSettings;
                dialog.ShowDialog();
            }
        }

        public void Print()
        {
            using (NPrintDocument printDocument = CreatePrintDocument())
                printDocument.Print();
        }

        #region Internal hooks

        internal NDrawingDocument Document
        {
            get { return m_oDocument; }
        }

        internal PageSettings PageSettings
        {
            get { return m_oPageSettings; }
        }

        #endregion
    }

    /// <summary>The PrintDocument of a print manager: one page per tile, or one page.</summary>
    public class NPrintDocument : PrintDocument
    {
        /// <summary>Print units (1/100 inch) per world unit (1/96 inch).</summary>
        const float PrintUnitsPerWorldUnit = 100f / 96f;

        readonly NPrintManager m_oManager;
        NRectangleF m_oBounds;
        bool m_bSinglePage;
        CanvasLayout m_eLayout;
        int m_iPage;

        internal NPrintDocument(NPrintManager manager)
        {
            m_oManager = manager;
        }

        /// <summary>Takes the manager's page settings, settings and the drawing's extent as they are now.</summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            DefaultPageSettings = (PageSettings)m_oManager.PageSettings.Clone();
            m_oBounds = m_oManager.Document.ComputeAutoBounds();
            m_bSinglePage = m_oManager.PrintOnSinglePage;
            m_eLayout = m_oManager.SinglePageLayout;
            m_iPage = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);

            RectangleF page = e.MarginBounds;
            float width = Math.Max(1f, m_oBounds.Width);
            float height = Math.Max(1f, m_oBounds.Height);
            float scaleX = PrintUnitsPerWorldUnit;
            float scaleY = PrintUnitsPerWorldUnit;
            float left = page.X;
            float top = page.Y;
            int pages = 1;
            if (m_bSinglePage)
            {
                switch (m_eLayout)
                {
                    case CanvasLayout.Zoom:
                        scaleX = scaleY = Math.Min(page.Width / width, page.Height / height);
                        left += (page.Width - width * scaleX) / 2;
                        top += (page.Height - height * scaleY) / 2;
                        break;
                    case CanvasLayout.Stretch:
                        scaleX = page.Width / width;
                        scaleY = page.Height / height;
                        break;
                    case CanvasLayout.StretchWide:
                        scaleX = scaleY = page.Width / width;
                        break;
                    case CanvasLayout.StretchTall:
                        scaleX = scaleY = page.Height / height;
                        break;
                }
            }
            else
            {
                // Tiles row by row, each the size of the margin bounds
                int columns = Math.Max(1, (int)Math.Ceiling(width * scaleX / page.Width - 0.001f));
                int rows = Math.Max(1, (int)Math.Ceiling(height * scaleY / page.Height - 0.001f));
                pages = columns * rows;
                left -= (m_iPage % columns) * page.Width;
                top -= (m_iPage / columns) * page.Height;
            }

            System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();
            e.Graphics.SetClip(page);
            e.Graphics.TranslateTransform(left, top);
            e.Graphics.ScaleTransform(scaleX, scaleY);
            e.Graphics.TranslateTransform(-m_oBounds.X, -m_oBounds.Y);
            NPainter.PaintDocument(e.Graphics, m_oManager.Document);
            e.Graphics.Restore(state);

            m_iPage++;
            e.HasMorePages = m_iPage < pages;
        }
    }

    /// <summary>
    /// Loads persistent documents. The binary format of this stand-in is a BinaryFormatter
    /// stream whose root is either one object or an object[] of sections; a stream it cannot
    /// read makes LoadFromStream return false.
    /// </summary>
    public class NPersistencyManager
    {
        readonly NPersistentDocument m_oPersistentDocument = new NPersistentDocument();
        readonly NSerializer m_oSerializer = new NSerializer();

        public NPersistencyManager()
        {
        }

        public NPersistentDocument PersistentDocument
        {
            get { return m_oPersistentDocument; }
        }

        public NSerializer Serializer
        {
            get { return m_oSerializer; }
        }

        /// <summary>Reads the sections from stream; false when the stream cannot be read.</summary>
        public bool LoadFromStream(Stream stream, PersistencyFormat format, object context)
        {
            object root;
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new AssemblyListBinder(m_oSerializer.Assemblies);
                root = formatter.Deserialize(stream);
            }
            catch (SerializationException)
            {
                return false;
            }
            object[] objects = root as object[];
            if (objects == null)
                objects = new object[] { root };
            foreach (object obj in objects)
                m_oPersistentDocument.Sections.Add(new NPersistentSection(obj));
            return true;
        }

        /// <summary>Resolves stored type names in the given assemblies first.</summary>
        sealed class AssemblyListBinder : SerializationBinder
        {
            readonly Assembly[] m_oAssemblies;

            internal AssemblyListBinder(Assembly[] assemblies)
            {
                m_oAssemblies = assemblies;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                foreach (Assembly assembly in m_oAssemblies)
                {
                    Type type = assembly.GetType(typeName);
                    if (type != null)
                        return type;
                }
                return null;
            }
        }
    }
}
