using FirebirdSql.Data.FirebirdClient;
using System;
using System.Data.Common;
using System.Windows.Forms;

namespace aplicacao
{
    class PedidoModel
    {
        /// <summary>
        /// Consulta lista de pedidos que ainda não foram impressos no caixa!
        /// </summary>
        /// <param name="connSM">Conexão do banco BRITEVEX</param>
        public FbDataReader ConsultarPedidosHorario(FbConnection connSM, string horaImp)
        {
            // Close then Open leaves the connection open on return, whether or not it was open
            // before.
            FbCommand cmd = new FbCommand();

            try
            {
                connSM.Close();
                connSM.Open();

                cmd.Connection = connSM;
                // Lists only unprinted orders and leaves out those described as 'abertura de
                // tela', in any letter case. Oldest id comes first.
                cmd.CommandText = "SELECT o.id_orcamento, o.descricao, o.hora_entrega, o.data_pedido, c.nome " +
                    "FROM orcamentos o INNER JOIN clientes c ON o.id_cliente = c.id_cliente " +
                    "WHERE IMPRESSO = 0 AND LOWER(o.descricao) != 'abertura de tela' " +
                    "ORDER BY o.id_orcamento ASC";

                // The caller receives the reader and must read it while connSM stays open.
                return cmd.ExecuteReader();
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message);
                MessageBox.Show("Erro em Model ConsultarPedidosHorario");
                throw;
            }
        }

        /// <summary>
        /// Consulta produtos que estão dentro de um pedido, na tabela itens_orçamento
        /// </summary>
        /// <param name="connSM">Conexão do banco BRITEVEX</param>
        /// <param name="idPedido">Id do pedido</param>
        public FbDataReader ConsultarProdutosPedido(FbConnection connSM, int idPedido)
        {
            // Does not open connSM; the connection must already be open, as
            // ConsultarPedidosHorario leaves it.
            FbCommand cmd = new FbCommand();
            try
            {
                cmd.Connection = connSM;
                cmd.CommandText = "SELECT p.id_produto, p.descricao, io.quantidade FROM " +
                    "produtos p INNER JOIN itens_orcamento io ON p.id_produto = io.id_produto " +
                    "WHERE io.id_orcamento = @idPedido ORDER BY p.descricao ASC";
                cmd.Parameters.AddWithValue("@idPedido", idPedido);

                return cmd.ExecuteReader();
            }
            catch
            {
                MessageBox.Show("Erro em Model ConsultarProdutosPedido");
                throw;
            }
        }

        /// <summary>
        /// Responsável por atualizar a coluna impresso no banco de dados
        /// </summary>
        /// <param name="idPedido">Id do pedido impresso</param>
        public int IndicarPedidoImpresso(FbConnection connSM, string horaImp, int idPedido)
        {
            try
            {
                FbCommand cmd = new FbCommand();
                cmd.Connection = connSM;
                // Uses the same filter as ConsultarPedidosHorario. Repeating the call for an id,
                // or passing an id that query leaves out, updates nothing and returns 0.
                cmd.CommandText = "UPDATE orcamentos SET impresso = 1 WHERE impresso = 0 AND LOWER(descricao) != 'abertura de tela' AND id_orcamento = @idPedido";
                cmd.Parameters.AddWithValue("@idPedido", idPedido);
                return cmd.ExecuteNonQuery();
            }
            catch{
                MessageBox.Show("Erro em Model IndicarPedidoImpresso");
                throw;
            }
        }
    }
}
