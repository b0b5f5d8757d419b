// Stand-in for the Kactus application server, which can't be had here: it serves
// ServiceReference.IKAcCtrvcWCF over net.tcp and answers each call from the call's own input,
// with records kept in memory. Start: mono KAcCtrvcWCF.exe [port] (8523 when none is given).
using KAcCtrvcBD.ServiceReference;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;

namespace KactusServidor
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class KAcCtrvcWCF : IKAcCtrvcWCF
    {
        public static readonly Dictionary<string, List<string>> Datos = new Dictionary<string, List<string>>();
        public static readonly List<string> Registro = new List<string>();

        string usuario;

        static void Main(string[] args)
        {
            string puerto = args.Length > 0 ? args[0] : "8523";
            Abrir(puerto);
            Console.WriteLine("KAcCtrvcWCF escuchando en net.tcp://localhost:" + puerto + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static ServiceHost Abrir(string puerto)
        {
            ServiceHost host = new ServiceHost(typeof(KAcCtrvcWCF));
            host.AddServiceEndpoint(typeof(IKAcCtrvcWCF), new NetTcpBinding(SecurityMode.Transport), "net.tcp://localhost:" + puerto + "/");
            host.Open();
            return host;
        }

        void Sesion()
        {
            if (usuario == null)
                throw new FaultException("Sesión no iniciada");
        }

        static List<string> Proveedor(string nombre)
        {
            List<string> registros;
            if (!Datos.TryGetValue(nombre, out registros))
                throw new FaultException("Proveedor no existe: " + nombre);
            return registros;
        }

        static string Llave(string registro)
        {
            return registro.Split(';')[0];
        }

        static byte[] Paquete(IEnumerable<string> registros)
        {
            return Encoding.UTF8.GetBytes(string.Join("\n", registros));
        }

        static void Anota(string linea)
        {
            lock (Registro)
                Registro.Add(linea);
            Console.WriteLine(linea);
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = null;
            if (pDataIN == null || pDataIN.Length == 0 || string.IsNullOrEmpty(pDataIN[0] as string))
            {
                pStError = "Usuario requerido";
                return 1;
            }
            usuario = (string)pDataIN[0];
            pDataOUT = new object[] { usuario, DateTime.Now };
            pStError = "";
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Sesion();
            string[] registros = Encoding.UTF8.GetString((byte[])Delta).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            lock (Datos)
            {
                if (!Datos.ContainsKey(ProviderName))
                    Datos[ProviderName] = new List<string>();
                Datos[ProviderName].AddRange(registros);
            }
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Sesion();
            lock (Datos)
            {
                List<string> registros = Proveedor(ProviderName);
                List<string> salida = Count == -1 ? registros.ToList() : registros.Take(Count).ToList();
                RecsOut = salida.Count;
                return Paquete(salida);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Sesion();
            string llave = Convert.ToString(Row);
            lock (Datos)
                return Paquete(Proveedor(ProviderName).Where(r => Llave(r) == llave).Take(1));
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Sesion();
            string llave = Convert.ToString(Params);
            lock (Datos)
                Params = Proveedor(ProviderName).RemoveAll(r => Llave(r) == llave);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Sesion();
            lock (Datos)
                return Proveedor(ProviderName).Count;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Sesion();
            return string.Join(";", Data);
        }

        public object AS_GetProviderNames()
        {
            Sesion();
            lock (Datos)
                return string.Join(";", Datos.Keys);
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Sesion();
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Sesion();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Sesion();
            Anota("Salida: " + pStCodProg);
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Sesion();
            Anota("Empresa: " + pDataIN[0]);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Sesion();
            pDataOUT = pArrPrograma.Select(codigo => (object)(codigo + ".exe " + pStParams)).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Sesion();
            return pDataIN.Length;
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Sesion();
            pDataOUT = null;
            if (string.IsNullOrEmpty(pDataIN[0] as string))
            {
                pStError = "Sentencia vacía";
                return 1;
            }
            pDataOUT = pDataIN;
            pStError = "";
            return 0;
        }
    }
}
