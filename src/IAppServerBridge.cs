/*
 * Declares the COM-visible interface, under a fixed GUID, for the operations the bridge class
 * offers beyond Midas.IAppServer: choosing the server, logging in, generic and SQL calls, server
 * date lookup and company assignment.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace KAcCtrvcBD
{
    [Guid("CCEAF790-6EE9-4EE5-90C7-DB6C1A8A05D5"), ComVisible(true)]
    public interface IAppServerBridge
    {
        void Set_Appserver(string servidor, string puerto);

        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

        int Generic(object pDataIN, out object pDataOUT);

        DateTime BuscarFechaServidor();

        void ActualizarSalidas(string pStCodProg);

        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);

        int GenerarRMT(object pDataIN);

        void AsignaEmpresa(object pDataIN);

        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
