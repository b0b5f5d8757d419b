/*
 * Forwards every COM call, both the Midas provider calls and the bridge's own operations, to the
 * WCF service channel held in com. Where the service contract needs object[] it converts COM
 * variants into arrays. Errors leaving a call are mostly rethrown as COMException, so the COM
 * caller sees an HRESULT failure. Several methods react to a CommunicationException by calling
 * InicializaServer, which rebuilds the channel and replays the last ProgramLogin, and then repeat
 * the call once; the others only report the failure. The retry relies on Set_Appserver and
 * ProgramLogin having run first, so that the stored server, port and login data exist.
 */
namespace KAcCtrvcBD
{
    [System.Runtime.InteropServices.GuidAttribute("1E051EC2-8399-4466-810B-27A709AEF7BE")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ProgIdAttribute("KAcCtrvcBD.KAcCtrvc")]
    public partial class KAcCtrvc : KAcCtrvcBD.IAppServerBridge, Midas.IAppServer, System.IDisposable
    {
        /// <summary>
        /// Service channel that every call goes through; Set_Appserver replaces it, and it is null
        /// until Set_Appserver runs.
        /// </summary>
        private KAcCtrvcBD.ServiceReference.IKAcCtrvcWCF com;
        /// <summary>
        /// Last login input, stored by ProgramLogin so InicializaServer can log in again with the
        /// same data after the channel is rebuilt.
        /// </summary>
        private object g_data_in;
        /// <summary>
        /// Receives the output of the replayed login in InicializaServer.
        /// </summary>
        private object g_data_out;
        /// <summary>
        /// Error text of the replayed login; it becomes the COMException message when that login
        /// returns 1.
        /// </summary>
        private string g_Txterror;
        /// <summary>
        /// Host and port given to Set_Appserver, reused by InicializaServer to open a fresh
        /// channel.
        /// </summary>
        private string g_servidor;
        private string g_puerto;
        /// <summary>
        /// Sends a delta to the named provider; ErrorCount and OwnerData come back from the
        /// service.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            object paquete;
            try
            {
                paquete = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // A null result is returned as DBNull.Value, which COM interop marshals as a null
                // variant rather than an empty one.
                if (paquete == null)
                {
                    return System.DBNull.Value;
                }
                return paquete;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                // FaultException derives from CommunicationException, so it is caught first: a
                // fault sent by the service is reported to the caller instead of triggering a
                // reconnect.
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Rebuilds the channel, logs in again and repeats the call once; an exception
                // thrown by this retry is not caught by the sibling catch blocks and reaches the
                // caller unchanged.
                this.InicializaServer();
                paquete = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (paquete == null)
                {
                    return System.DBNull.Value;
                }
                return paquete;
            }
            catch (System.TimeoutException e)
            {
                // Timeouts are not retried here; the message is the exception's full type name
                // followed directly by the fixed Message text, with no separator.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                // Any other error keeps its type name in front of its own message, e.g.
                // "System.NullReferenceException" followed by the text.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // A null CommandText is sent as an empty string.
            if (CommandText == null)
            {
                CommandText = "";
            }
            // Normalises Params to the object[] the service contract needs: DBNull becomes "" and
            // is then wrapped, so DBNull ends up as a one-element array holding "". An existing
            // array passes through as is, and any other single value is wrapped the same way.
            if (Params is System.DBNull)
            {
                Params = "";
            }
            object[] ParamsArr;
            if (Params is object[])
            {
                ParamsArr = ((object[])(Params));
            }
            else
            {
                ParamsArr = new object[1];
                ParamsArr[0] = Params;
            }
            object paquete;
            try
            {
                // The service may change ParamsArr through ref, but on every success path the
                // caller's Params is reset to an empty string afterwards, so no parameter values
                // flow back.
                paquete = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref ParamsArr, ref OwnerData);
                Params = "";
                return paquete;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                this.InicializaServer();
                paquete = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref ParamsArr, ref OwnerData);
                Params = "";
                return paquete;
            }
            catch (System.TimeoutException)
            {
                // Unlike the other provider calls, a timeout here is treated like a communication
                // failure: the channel is rebuilt and the fetch repeated once.
                this.InicializaServer();
                paquete = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref ParamsArr, ref OwnerData);
                Params = "";
                return paquete;
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] DataArr;
            // The cast runs before the try, so a Data value that is neither DBNull nor an object[]
            // raises InvalidCastException directly rather than a COMException; DBNull becomes a
            // one-element array holding "".
            if (!(Data is System.DBNull))
            {
                DataArr = ((object[])(Data));
            }
            else
            {
                DataArr = new object[1];
                DataArr[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, DataArr);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                this.InicializaServer();
                // Same single reconnect-and-retry as AS_ApplyUpdates, with the array built above
                // reused unchanged.
                return com.AS_DataRequest(ProviderName, DataArr);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public object AS_GetProviderNames()
        {
            try
            {
                // Takes no arguments; the service's result is passed straight back.
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Reconnects with the stored login data and asks once more.
                this.InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                // OwnerData is sent to the service, and the value it returns replaces the
                // caller's.
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                this.InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                // Row is passed as a plain object, without the array conversion used in
                // AS_GetRecords and AS_DataRequest.
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                this.InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // Unlike the other provider calls, a communication failure is not retried; it is
                // reported with its original message.
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // Stored before the call so that InicializaServer can replay this login later,
                // even if this attempt fails.
                this.g_data_in = p_data_in;
                // A non-array input makes this cast throw inside the try, and the final catch
                // reports it as a COMException carrying only its message.
                object[] p_dataInARR = ((object[])(p_data_in));
                object[] p_data_outARR;
                int Return = com.ProgramLogin(p_dataInARR, out p_data_outARR, out p_txtError);
                p_data_out = p_data_outARR;
                return Return;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // Communication and timeout failures are returned instead of thrown: result 0,
                // output 0 and the exception message as error text. InicializaServer treats only a
                // result of 1 as a failed login, so a 0 from here lets its caller go on to the
                // retry.
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch (System.TimeoutException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
        }
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] pDataINArr;
            // DBNull input becomes a one-element array holding ""; any other value must already be
            // an object[], and this cast runs before the try, so a mismatch is not converted to
            // COMException.
            if (pDataIN is System.DBNull)
            {
                pDataINArr = new object[1];
                pDataINArr[0] = "";
            }
            else
            {
                pDataINArr = ((object[])(pDataIN));
            }
            try
            {
                object[] pDataOUTArr;
                int Return = com.Generic(pDataINArr, out pDataOUTArr);
                // The array from the service is handed back to COM as a plain object.
                pDataOUT = pDataOUTArr;
                return Return;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // Communication failures are not retried here; they are reported, like timeouts,
                // as the exception type name plus the fixed Message text.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        public System.DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // Messages in this and the following methods put two spaces between the type name
                // and the text, e.g. "System.TimeoutException" plus two spaces plus Message.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                // Passes the code string through unchanged; nothing comes back, and no failure is
                // retried.
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                // The program argument must be an object[]; the cast is inside the try, so
                // anything else surfaces as a COMException naming InvalidCastException.
                object[] pArrProgramaArray = ((object[])(pArrPrograma));
                object[] pDataOUTArray;
                // The three user and parameter strings go to the service as given; only the result
                // array comes back.
                com.BuscarPathProgramaArreglo(pArrProgramaArray, pStParams, pStTipUsua, pStCodUsua, out pDataOUTArray);
                pDataOUT = pDataOUTArray;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] pDataINArr = ((object[])(pDataIN));
                // Returns the service's integer result unchanged; a non-array input fails in the
                // cast above and is reported by the final catch.
                return com.GenerarRMT(pDataINArr);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] pDataINArr = ((object[])(pDataIN));
                // Nothing is returned, so the caller learns of a problem only through a thrown
                // COMException.
                com.AsignaEmpresa(pDataINArr);
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            object[] pDataINArr;
            object[] pDataOUTArr;
            int Return;
            try
            {
                pDataINArr = ((object[])(pDataIN));
                // pStError is set by the service call; on the success path no error text is
                // produced locally.
                Return = com.EjecutarSQL(pDataINArr, out pDataOUTArr, out pStError);
                pDataOUT = pDataOUTArr;
                return Return;
            }
            catch (System.ServiceModel.FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // After InicializaServer rebuilds the channel, the input is cast again and the
                // statement sent a second time; timeouts, in contrast, are reported without a
                // retry.
                this.InicializaServer();
                pDataINArr = ((object[])(pDataIN));
                Return = com.EjecutarSQL(pDataINArr, out pDataOUTArr, out pStError);
                pDataOUT = pDataOUTArr;
                return Return;
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
    }
}
