/*
 * Prints each pending order with its items to the console, marks the order as printed, and then
 * reports how many orders were marked.
 */
using System;

namespace aplicacao
{
    static class Program
    {
        /// <summary>
        /// Imprime os pedidos ainda não impressos no caixa, com seus produtos, e os indica como impressos
        /// </summary>
        public static void Main()
        {
            // The same HH:mm stamp goes to the pending query and to every mark call.
            string horaImp = DateTime.Now.ToString("HH:mm");
            PedidoModel pedidoModel = new PedidoModel();
            int impressos = 0;
            ConnectSM.Active(true);

            using (var pedidos = pedidoModel.ConsultarPedidosHorario(ConnectSM.fbConnection, horaImp))
            {
                while (pedidos.Read())
                {
                    // The arguments are reordered so the client name follows the description, then
                    // the date in short form and then the time.
                    Console.WriteLine("Pedido {0} - {1} - {4} - entrega {3:d} {2}", pedidos[0], pedidos[1], pedidos[2], pedidos[3], pedidos[4]);
                    using (var produtos = pedidoModel.ConsultarProdutosPedido(ConnectSM.fbConnection, pedidos.GetInt32(0)))
                    {
                        while (produtos.Read())
                            Console.WriteLine("    {0} x {1}", produtos[2], produtos[1]);
                    }
                    // Marking happens only after the order's items are read, and the return values
                    // are summed into the final count.
                    impressos += pedidoModel.IndicarPedidoImpresso(ConnectSM.fbConnection, horaImp, pedidos.GetInt32(0));
                }
            }
            Console.WriteLine("{0} pedido(s) impresso(s)", impressos);
        }
    }
}
