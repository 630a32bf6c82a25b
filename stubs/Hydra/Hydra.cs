// Stand-in for RemObjects Hydra, the host framework that loads this plug-in.
// It holds only what BuildingModeller uses: the VisualPlugin base (a UserControl),
// the marker attributes and the cross-platform interface. There is no Hydra host here:
// example/ creates the plug-in directly inside a Form.
using System.Collections;

namespace RemObjects.Hydra
{
    /// <summary>Marks a class as a Hydra plug-in. Inert.</summary>
    public class PluginAttribute : global::System.Attribute
    {
    }

    /// <summary>Marks a plug-in as visual. Inert.</summary>
    public class VisualPluginAttribute : global::System.Attribute
    {
    }

    /// <summary>A plug-in that shows a user interface: a UserControl the host docks.</summary>
    public class VisualPlugin : global::System.Windows.Forms.UserControl
    {
        private readonly ArrayList m_oActions = new ArrayList();

        /// <summary>The actions the plug-in offers to the host's menus.</summary>
        public IList Actions
        {
            get { return m_oActions; }
        }
    }
}

namespace RemObjects.Hydra.CrossPlatform
{
    /// <summary>Marks an interface as callable across the host boundary. Inert.</summary>
    public class CrossPlatformInterfaceAttribute : global::System.Attribute
    {
    }

    /// <summary>Base of every interface that crosses the host boundary.</summary>
    public interface IHYCrossPlatformInterface
    {
    }
}

namespace RemObjects.Hydra.System
{
    /// <summary>Placeholder: the namespace is imported but nothing in it is used.</summary>
    public static class HydraSystemPlaceholder
    {
    }
}

namespace RemObjects.Hydra.UserInterface
{
    /// <summary>Placeholder: the namespace is imported but nothing in it is used.</summary>
    public static class HydraUserInterfacePlaceholder
    {
    }
}
