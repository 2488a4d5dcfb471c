/// <summary>
/// As telas do TelaController. As telas de configuração vêm antes de GerenciaEmpresa (TelaController.Init).
/// </summary>
public enum EnumTelas
{
    Login,
    DetalhesEmpresa,
    SelecaoPerfil,
    ExplicaMissao,
    EscolheLocal,
    DistribuiValores,
    GerenciaEmpresa,
    Resumo
}
