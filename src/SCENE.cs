/// <summary>
/// Índices de build das cenas: a cena 0 é a de carregamento (DataController), que carrega o MenuInicial.
/// </summary>
public enum SCENE
{
    MenuInicial = 1
}
