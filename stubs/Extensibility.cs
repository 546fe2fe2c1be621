// Stand-in for the Extensibility assembly (IDTExtensibility2 and its enums) through which Excel loads a COM add-in.
using System;

namespace Extensibility
{
    public enum ext_ConnectMode { ext_cm_AfterStartup = 0, ext_cm_Startup = 1, ext_cm_External = 2, ext_cm_CommandLine = 3 }

    public enum ext_DisconnectMode { ext_dm_HostShutdown = 0, ext_dm_UserClosed = 1 }

    public interface IDTExtensibility2
    {
        void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
        void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
        void OnAddInsUpdate(ref Array custom);
        void OnStartupComplete(ref Array custom);
        void OnBeginShutdown(ref Array custom);
    }
}

namespace TablesMasterShimLib
{
    /// <summary>Stand-in for the add-in shim's engine interface, handed in as COMAddIn.Object.</summary>
    public interface ITablesTransformerEngine
    {
        void DoConnect();
    }

    /// <summary>Plain stand-in for the shim object: it only counts the connections it was told of.</summary>
    public class TablesTransformerEngineClass : ITablesTransformerEngine
    {
        public int Connections { get; private set; }

        public void DoConnect()
        {
            Connections++;
        }
    }
}

namespace stdole
{
    /// <summary>Stand-in for OLE's picture interface; the stand-in picture keeps the image it was made from.</summary>
    public interface IPictureDisp
    {
        int Width { get; }
        int Height { get; }
    }
}
