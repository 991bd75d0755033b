/*
 * Builds a Firebird connection string from app settings and the first line of sm.txt, then opens
 * it. The resulting connection and a command builder are exposed as shared static state.
 * Active(true) must succeed before fbConnection is read, and Active(false) closes it.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
 
namespace aplicacao
{
    public static class ConnectSM
    {
        /// <summary>
        /// Null until Active(true) runs; each call with true replaces it with a newly opened
        /// connection.
        /// </summary>
        private static FbConnection fbConnSM;
        private static FbCommandBuilder fbCommandBuilderSM = new FbCommandBuilder();

        public static FbConnection fbConnection
        {
            get
            {
                return fbConnSM;
            }
        }
 
        public static FbCommandBuilder fbCommandBuilder
        {
            get
            {
                return fbCommandBuilderSM;
            }
        }
        
        private static string RetornarLocalizacaoBaseSM()
        {
           
            // Relative path, so it resolves against the process's current working directory.
            StreamReader streamReader = new StreamReader("sm.txt");
            string text;
            // ReadLine returns null on an empty file, which makes the database path empty.
            if ((text = streamReader.ReadLine()) != null)
            {
                return text;
            }
            return "";
        }
        public static bool Active(bool active)
        {
            try
            {
                if (active)
                {
                   
                    string s = "USER=" + ConfigurationManager.AppSettings["usuario"] + ";PASSWORD=" + ConfigurationManager.AppSettings["senha"] + ";";
                    s += "Database=" + RetornarLocalizacaoBaseSM() + ";";
                    // Fixed server settings: port 3050, SQL dialect 3, WIN1251 character set.
                    s += "Port=3050;Dialect=3;Charset=WIN1251;Role=;Connection LifeTime=0;";
                    s += "Connection timeout=7;Pooling=True;Packet Size=8192;Server Type=0;";

                    fbConnSM = new FbConnection(s);

                    fbConnSM.Open();
                    return true;
                }
                else
                {
                    MessageBox.Show("Erro-0!!");
                    fbConnSM.Close();
                    return false;
                }
            }
            catch (FbException ex)
            {
                MessageBox.Show("Erro-1!!");
                MessageBox.Show(ex.Message);
                // Callers receive a plain Exception carrying only the message text, after the user
                // has already seen it.
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro-2!!");
                MessageBox.Show(ex.Message);
                throw new Exception(ex.Message);
            }
        }
    }
}
