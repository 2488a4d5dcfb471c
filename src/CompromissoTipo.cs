/// <summary>
/// Tipos de compromisso com data marcada: parcelas de estoque e de marketing e saques da aplicação.
/// </summary>
public enum CompromissoTipo
{
    PagamentoDeEstoque,
    PagamentoDeMkt,
    SaqueDeAplicacao
}
