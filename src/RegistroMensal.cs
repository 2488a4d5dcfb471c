/*
 * Records one month's balance sheet: a stock section, an investment section and a loan section,
 * each with opening and closing values and the month's movements. It also records general and
 * operating expenses and the sales obtained. The constructor creates all three sections, so a new
 * record never has a null section.
 */
using System;

    [Serializable]
    public class RegistroMensal
    {
        //Ativo Circulante
        public Estoque RegEstoque;
        public Aplicacao RegAplicacao;

        //Passivo Circulante
        public Emprestimo RegEmprestimo;

        //Despesas
        public float DespesasGerais;
        public float DespesasOperacionais;
        public float VendaObtida;

        public RegistroMensal()
        {
            RegEstoque = new Estoque();
            RegAplicacao = new Aplicacao();
            RegEmprestimo = new Emprestimo();
        }

        [Serializable]
        public class Estoque
        {
            /// <summary>
            /// The opening and closing values bound the month. The other fields in each section
            /// hold movements within it.
            /// </summary>
            public float EstoqueInicial;
            public float EstoqueFinal;   //+

            public float EstoqueVendido;    //-
            public float EstoqueAdquirido;  //-
            public float MediaEstoqueVendido;//-
        }

        [Serializable]
        public class Aplicacao
        {
            public float AplicacaoInicial;  //+
            public float AplicacaoFinal;   //+

            public float AplicacaoInvestida;    //-
            public float AplicacaoRetirada; //-

            public float AplicacaoRendida; //-
        }

        [Serializable]
        public class Emprestimo
        {
            public float DividaInicial; //-
            public float DividaFinal; //-

            /// <summary>
            /// Withdrawals and interest are each kept as a running total alongside the figure for
            /// this month.
            /// </summary>
            public float RetiradoTotal;
            public float RetiradoMes;

            public float JurosMes;
            public float JurosAcumulados;
            public float Pago;
        }
    }
