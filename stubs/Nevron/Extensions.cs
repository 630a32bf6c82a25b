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
    /// <summary>Renders a drawing document to an image.</summary>
    public class NImageExporter
    {
        readonly NDrawingDocument m_oDocument;

        public NImageExporter(NDrawingDocument document)
        {
            m_oDocument = document;
        }

        /// <summary>The whole drawing as a bitmap.</summary>
        public Bitmap RenderToBitmap()
        {
            NRectangleF bounds = m_oDocument.ComputeAutoBounds();
            int width = Math.Max(1, (int)Math.Ceiling(bounds.Width));
            int height = Math.Max(1, (int)Math.Ceiling(bounds.Height));
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
                graphics.Clear(Color.White);
            return bitmap;
        }

        public void SaveToImageFile(string fileName, ImageFormat format)
        {
            using (Bitmap bitmap = RenderToBitmap())
                bitmap.Save(fileName, format);
        }
    }

    /// <summary>Prints a drawing document on one page or tiled over several.</summary>
    public class NPrintManager
    {
        readonly NDrawingDocument m_oDocument;
        CanvasLayout m_eSinglePageLayout = CanvasLayout.Normal;
        bool m_bPrintOnSinglePage = true;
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

        /// <summary>A print document that reads this manager's settings when it prints.</summary>
        public NPrintDocument CreatePrintDocument()
        {
            NPrintDocument printDocument = new NPrintDocument(this);
            printDocument.DefaultPageSettings = (PageSettings)m_oPageSettings.Clone();
            return printDocument;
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

    /// <summary>The PrintDocument of a print manager.</summary>
    public class NPrintDocument : PrintDocument
    {
        readonly NPrintManager m_oManager;

        internal NPrintDocument(NPrintManager manager)
        {
            m_oManager = manager;
        }

        internal NPrintManager Manager
        {
            get { return m_oManager; }
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            e.HasMorePages = false;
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
