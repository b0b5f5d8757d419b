/*
 * Holds the connection side of the COM bridge. Set_Appserver records host and port and opens a
 * service channel. InicializaServer rebuilds that channel from the stored values and replays the
 * stored login, so the other half of the class can retry a call after a communication failure.
 * Dispose shuts the channel down.
 */
using KactusDiscovery;
using Midas;
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace KAcCtrvcBD
{
    public partial class KAcCtrvc : IAppServerBridge, Midas.IAppServer
    {
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        //Constructor
        public KAcCtrvc()
        {
        }

        private void InicializaServer()
        {
            // Reuses the host and port from the last Set_Appserver call to open a fresh channel in
            // place of the failed one.
            Set_Appserver(g_servidor, g_puerto);

            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
                throw new COMException(g_Txterror);
        }

        #region "IAppServer"

        public void Set_Appserver(string servidor, string puerto)
        {
            g_servidor = servidor;
            g_puerto = puerto;

            com = new ServiceWrapper<ServiceReference.IKAcCtrvcWCF>(servidor, puerto).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        #endregion

        #region "Dispose"

        public void Dispose()
        {
            if (com != null)
            {
                // A faulted WCF channel throws if closed, so it is aborted instead; otherwise
                // Close ends the session normally.
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                    ((IClientChannel)com).Abort();
                else
                    ((IClientChannel)com).Close();
            }
        }

        #endregion
    }
}
