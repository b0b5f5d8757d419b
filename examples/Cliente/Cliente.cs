// Example: does the Delphi MIDAS client's part. It creates KAcCtrvc as the COM host would,
// logs in through IAppServerBridge, saves the given records and reads the provider back
// through Midas.IAppServer.
using KAcCtrvcBD;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Cliente
{
    /// <summary>
    /// Four arguments are required; exit code 2 means wrong usage, 1 a failed login or a
    /// COMException, and 0 success.
    /// </summary>
    class Cliente
    {
        static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("Uso: Cliente.exe <server> <port> <user> <provider> [record ...]");
                return 2;
            }
            // The same object is used through both interfaces, so the login and the data calls
            // below go through one KAcCtrvc instance.
            KAcCtrvc kactus = new KAcCtrvc();
            IAppServerBridge puente = kactus;
            Midas.IAppServer servidor = kactus;
            try
            {
                puente.Set_Appserver(args[0], args[1]);
                object datos;
                string error;
                // ProgramLogin returns 1 on failure, with the reason in error rather than as an
                // exception.
                if (puente.ProgramLogin(new object[] { args[2] }, out datos, out error) == 1)
                {
                    Console.WriteLine(error);
                    return 1;
                }
                object owner = null;
                // Arguments after the provider are saved first, one record each, joined with
                // newlines and sent as UTF-8 bytes.
                if (args.Length > 4)
                {
                    int errores;
                    servidor.AS_ApplyUpdates(args[3], Encoding.UTF8.GetBytes(string.Join("\n", args.Skip(4))), 0, out errores, ref owner);
                }
                int recsOut;
                object parametros = DBNull.Value;
                // Count -1 asks for every record; the packet is cast to a byte array and decoded
                // as UTF-8 text.
                object paquete = servidor.AS_GetRecords(args[3], -1, out recsOut, 0, null, ref parametros, ref owner);
                Console.WriteLine("RecsOut: " + recsOut);
                Console.WriteLine(Encoding.UTF8.GetString((byte[])paquete));
                kactus.Dispose();
                return 0;
            }
            catch (COMException e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
