/*
 * Exercises PedidoModel and Program.Main against a live Firebird connection opened through
 * ConnectSM. xUnit builds a new instance for each test, so the constructor wipes and reseeds the
 * four tables before every test, and no test sees another's updates. Query results are read back
 * through Ler, which turns chosen reader columns into strings, and Impressos takes a snapshot of
 * the printed flags for comparison.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace aplicacao
{
    /// <summary>
    /// Testes contra o banco do sm.txt: cada teste limpa as tabelas e insere seus pedidos
    /// </summary>
    public class PedidoModelTests
    {
        private readonly PedidoModel pedidoModel = new PedidoModel();

        public PedidoModelTests()
        {
            // Makes relative paths used while activating the connection resolve against the test
            // output folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            ConnectSM.Active(true);
            // Orders 1 and 2 are unprinted and have items, order 3 has no time or date, and order
            // 4 is already printed; the tests expect only orders 1 and 2 back as pending.
            Executar("DELETE FROM itens_orcamento", "DELETE FROM orcamentos", "DELETE FROM produtos", "DELETE FROM clientes",
                "INSERT INTO clientes VALUES (1, 'Maria')", "INSERT INTO clientes VALUES (2, 'Joao')",
                "INSERT INTO produtos VALUES (1, 'Pao frances')", "INSERT INTO produtos VALUES (2, 'Bolo')",
                "INSERT INTO produtos VALUES (3, 'Sonho')",
                "INSERT INTO orcamentos VALUES (2, 1, 'Encomenda', '08:30', '2026-12-11', 0)",
                "INSERT INTO orcamentos VALUES (1, 2, 'Festa', '10:00', '2026-12-11', 0)",
                "INSERT INTO orcamentos VALUES (3, 1, 'ABERTURA DE TELA', NULL, NULL, 0)",
                "INSERT INTO orcamentos VALUES (4, 1, 'Ja impresso', NULL, NULL, 1)",
                "INSERT INTO itens_orcamento VALUES (1, 1, 10)", "INSERT INTO itens_orcamento VALUES (1, 2, 1)",
                "INSERT INTO itens_orcamento VALUES (2, 3, 5)");
        }

        private static void Executar(params string[] comandos)
        {
            foreach (string comando in comandos)
                using (FbCommand cmd = new FbCommand(comando, ConnectSM.fbConnection))
                    cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Disposes the reader and joins the chosen columns of each row with spaces; for example,
        /// columns 0, 1 and 4 of order 1 give "1 Festa Joao".
        /// </summary>
        private static string[] Ler(FbDataReader reader, params int[] colunas)
        {
            var linhas = new List<string>();
            using (reader)
                while (reader.Read())
                    linhas.Add(string.Join(" ", colunas.Select(c => reader[c])));
            return linhas.ToArray();
        }

        private static string[] Impressos()
        {
            return Ler(new FbCommand("SELECT impresso FROM orcamentos ORDER BY id_orcamento", ConnectSM.fbConnection).ExecuteReader(), 0);
        }

        [Fact]
        public void ActiveAbreABaseDoSmTxt()
        {
            Assert.Equal(ConnectionState.Open, ConnectSM.fbConnection.State);
        }

        [Fact]
        public void ConsultarPedidosHorarioListaSoOsNaoImpressosPorId()
        {
            Assert.Equal(new[] { "1 Festa Joao", "2 Encomenda Maria" }, Ler(pedidoModel.ConsultarPedidosHorario(ConnectSM.fbConnection, "08:00"), 0, 1, 4));
        }

        [Fact]
        public void ConsultarProdutosPedidoTrazSoOsProdutosDoPedidoPorDescricao()
        {
            Assert.Equal(new[] { "1 Bolo", "10 Pao frances" }, Ler(pedidoModel.ConsultarProdutosPedido(ConnectSM.fbConnection, 1), 2, 1));
        }

        [Fact]
        public void IndicarPedidoImpressoMarcaSoOPedidoDado()
        {
            Assert.Equal(1, pedidoModel.IndicarPedidoImpresso(ConnectSM.fbConnection, "08:00", 1));
            // Only order 1 changes to printed; order 4 was seeded with the flag already set to 1.
            Assert.Equal(new[] { "1", "0", "0", "1" }, Impressos());
        }

        [Fact]
        public void MainImprimeOsPedidosComSeusProdutosEOsMarca()
        {
            var saida = new StringWriter();
            Console.SetOut(saida);
            Program.Main();
            string texto = saida.ToString();
            string[] ordem = { "Pedido 1 - Festa - Joao", "1 x Bolo", "10 x Pao frances", "Pedido 2 - Encomenda - Maria", "5 x Sonho", "2 pedido(s) impresso(s)" };
            // A missing line gets IndexOf -1, sorts first and is then dropped by Contains, so this
            // fails if any expected line is absent or out of order.
            Assert.Equal(ordem, ordem.OrderBy(texto.IndexOf).Where(texto.Contains));
            // Six newlines means Main printed nothing beyond the expected lines, for example
            // nothing for orders 3 or 4.
            Assert.Equal(ordem.Length, texto.Count(c => c == '\n'));
            Assert.Equal(new[] { "1", "1", "0", "1" }, Impressos());
        }
    }
}
