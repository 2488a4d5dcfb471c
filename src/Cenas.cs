using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using NorvaTia;

/// <summary>
/// Monta em código os objetos de cada cena (o projeto não tem arquivos de cena): os objetos, seus
/// componentes e só os valores de inspector de que o código precisa. As demais referências ficam
/// para o preenchimento que o motor faz depois de montar a cena.
/// </summary>
public static class Cenas
{
    /// <summary>
    /// Tela em que o jogo começa (TelaController.TelaInicial); o início a troca por argumento.
    /// </summary>
    public static EnumTelas TelaInicial = EnumTelas.Login;

    /// <summary>
    /// Duração curta das animações das telas, para que os fades terminem logo.
    /// </summary>
    private const float DuracaoFade = 0.3f;

    #region Cena 0: carregamento

    /// <summary>
    /// Cena 0: o DataController carrega os quatro XML (da rede ou, na falta, destes arquivos) e
    /// depois carrega sozinho a cena SCENE.MenuInicial.
    /// </summary>
    public static void CenaCarregamento()
    {
        GameObject go = Filho(null, "DataController");
        DataController dados = go.AddComponent<DataController>();
        dados.SempreCarregaLocal = false;
        dados.xmlRegrasGame = Arquivo("RegrasGame");
        dados.xmlRegrasFuncionarios = Arquivo("RegrasFuncionariosData");
        dados.xmlRegioesData = Arquivo("RegioesData");
        dados.xmlMarketingData = Arquivo("MarketingData");
        dados.textFeedback = Texto(go, "textFeedback", "Carregando arquivos");
    }

    private static TextAsset Arquivo(string nome)
    {
        return Resources.Load("Data/" + nome, typeof(TextAsset)) as TextAsset;
    }

    #endregion

    #region Cena 1: menu inicial e jogo

    /// <summary>
    /// Cena 1: o objeto do GameController com todos os controladores e telas. A ordem dos filhos
    /// é a ordem dos Awake: EmpresaController, RegioesController e FuncionarioController vêm antes
    /// do TelaController, cujas telas os leem no Awake.
    /// </summary>
    public static void CenaMenuInicial()
    {
        List<DataRegiao> regioes = LeRegioes();
        RegrasGame regras = LeRegras();

        GameObject jogo = Filho(null, "GameController");
        jogo.tag = "GameController";
        jogo.AddComponent<GameController>();

        GameObject escritorio = Objeto(null, "Escritorio");

        GameObject goCamera = Objeto(null, "Main Camera");
        goCamera.tag = "MainCamera";
        Camera camera = goCamera.AddComponent<Camera>();

        Objeto(jogo, "EventSystem").AddComponent<EventSystem>();
        Objeto(jogo, "EmpresaController").AddComponent<EmpresaController>();
        Objeto(jogo, "RegioesController").AddComponent<RegioesController>();
        FuncionarioController funcionarios = Objeto(jogo, "FuncionarioController").AddComponent<FuncionarioController>();
        Objeto(jogo, "MarketingController").AddComponent<MarketingController>();
        MontaPopUps(jogo);
        MontaAudio(jogo);
        MontaTutorial(jogo);
        MontaFade(jogo);

        TelaController telas = MontaTelas(jogo, camera, regioes, escritorio);
        MontaGerencia(telas.gameObject, regioes, regras, escritorio);
        MontaCreditos(jogo);

        MontaEscritorio(escritorio, funcionarios, regioes);
    }

    /// <summary>
    /// As regiões que o DataController carregou na cena 0 (a quantidade de imagens e botões do
    /// mapa segue a quantidade de regiões).
    /// </summary>
    private static List<DataRegiao> LeRegioes()
    {
        string xml = DataController._RegioesData ?? Arquivo("RegioesData").text;
        return xml.XmlDeserialize<List<DataRegiao>>() ?? new List<DataRegiao>();
    }

    private static RegrasGame LeRegras()
    {
        string xml = DataController._RegrasGame ?? Arquivo("RegrasGame").text;
        return xml.XmlDeserialize<RegrasGame>() ?? new RegrasGame();
    }

    private static void MontaPopUps(GameObject jogo)
    {
        PopUpController popUp = Filho(jogo, "PopUpController").AddComponent<PopUpController>();
        GameObject goPopUp = popUp.gameObject;
        popUp.BlockScreen = Filho(goPopUp, "BlockScreen");
        popUp.BlockScreen.SetActive(false);

        GameObject aviso = Filho(goPopUp, "PopUp");
        popUp.PopUp = Rt(aviso, 400, 200);
        popUp.Titulo = Texto(aviso, "Titulo");
        popUp.Conteudo = Texto(aviso, "Conteudo");
        aviso.SetActive(false);

        GameObject pergunta = Filho(goPopUp, "PopUpPergunta");
        popUp.PopUpPergunta = Rt(pergunta, 400, 200);
        popUp.ConteudoPergunta = Texto(pergunta, "ConteudoPergunta");
        popUp.BtSim = Texto(pergunta, "BtSim");
        popUp.BtNao = Texto(pergunta, "BtNao");
        pergunta.SetActive(false);

        // O Awake do controller pega o CanvasGroup do PopUp e o esconde.
        PopUpExplicacaoController explicacao = Filho(jogo, "PopUpExplicacaoController").AddComponent<PopUpExplicacaoController>();
        GameObject caixa = Filho(explicacao.gameObject, "PopUp");
        caixa.AddComponent<CanvasGroup>();
        explicacao.PopUp = Rt(caixa, 300, 100);
        explicacao.Conteudo = Texto(caixa, "Conteudo");
        explicacao.easeIn = LeanTweenType.easeOutCubic;
        explicacao.easeOut = LeanTweenType.easeInCubic;
    }

    private static void MontaAudio(GameObject jogo)
    {
        AudioController audio = Objeto(jogo, "AudioController").AddComponent<AudioController>();
        Objeto(audio.gameObject, "AudioBackground").AddComponent<AudioBackground>();
        Objeto(audio.gameObject, "AudioOnAlert").AddComponent<AudioOnAlert>().Repeticoes = 2;
    }

    private static void MontaTutorial(GameObject jogo)
    {
        TutorialController tutorial = Filho(jogo, "TutorialController").AddComponent<TutorialController>();
        tutorial.goGrupoTutorial = Filho(tutorial.gameObject, "goGrupoTutorial");
        Preenche(tutorial, tutorial.goGrupoTutorial);
        tutorial.goGrupoTutorial.SetActive(false);
        tutorial.tutoriais = new TutorialController.TutorialData[]
        {
            Passo("Bem-vindo à sua empresa! No alto da tela ficam o [#-]416482[-#]capital de giro[/#], o [#-]416482[-#]estoque[/#] e a data.\\nClique para continuar."),
            Passo("Use o botão de tempo para começar: cada dia dura um segundo e o botão de avanço acelera o tempo."),
            Passo("Pelo menu você cuida de Recursos Humanos, Estoque, Marketing, Filiais, Financeiro e Contabilidade. Abrir um painel pausa o tempo."),
            Passo("No fim de cada mês você verá o relatório do resultado. [#-]911C1C[-#]Cuidado[/#] para não ficar sem estoque nem passar do limite do cheque especial!")
        };
    }

    private static TutorialController.TutorialData Passo(string texto)
    {
        return new TutorialController.TutorialData { texto = texto };
    }

    private static void MontaFade(GameObject jogo)
    {
        FadeController fade = Filho(jogo, "FadeController").AddComponent<FadeController>();
        fade.FadeAlphaDuration = DuracaoFade;
        fade.GrupoFade = Grupo(fade.gameObject, "GrupoFade", false, 0f);
        fade.txtMensagemFade = Texto(fade.GrupoFade.gameObject, "txtMensagemFade");
    }

    private static void MontaCreditos(GameObject jogo)
    {
        TelaCreditos creditos = Filho(jogo, "TelaCreditos").AddComponent<TelaCreditos>();
        creditos.BlockScreen = Grupo(creditos.gameObject, "BlockScreen", false, 0f);
        creditos.Grupo = Grupo(creditos.gameObject, "Grupo", false, 0f);
    }

    #endregion

    #region Telas de configuração

    /// <summary>
    /// O TelaController e as telas do fluxo de configuração. Cada tela tem o componente desligado
    /// (o Init o liga) e o conteúdo dentro do seu grupo, que começa escondido.
    /// </summary>
    private static TelaController MontaTelas(GameObject jogo, Camera camera, List<DataRegiao> regioes, GameObject escritorio)
    {
        TelaController telas = Filho(jogo, "TelaController").AddComponent<TelaController>();
        GameObject goTelas = telas.gameObject;
        telas.TelaInicial = TelaInicial;
        telas.CameraCenario = camera;
        telas.TweenInTelaPerfil = LeanTweenType.easeInCubic;
        telas.TweenOutTelaPerfil = LeanTweenType.easeOutCubic;
        telas.TelaBloqueioTransicao = Filho(goTelas, "TelaBloqueioTransicao");
        telas.TelaBloqueioTransicao.SetActive(false);

        TelaLogin login = Tela<TelaLogin>(goTelas);
        login.FadeAlphaDuration = DuracaoFade;
        login.easeIn = LeanTweenType.easeOutCubic;
        login.easeOut = LeanTweenType.easeInCubic;
        login.Grupo = Grupo(login.gameObject, "Grupo", false, 0f);
        Preenche(login, login.Grupo.gameObject);

        TelaDetalhesEmpresa detalhes = Tela<TelaDetalhesEmpresa>(goTelas);
        detalhes.FadeAlphaDuration = DuracaoFade;
        detalhes.Grupo = Grupo(detalhes.gameObject, "Grupo", false, 0f);
        // As placas do escritório que recebem o nome da empresa.
        detalhes.TextHolders = Objeto(escritorio, "TextHolders");
        Objeto(detalhes.TextHolders, "PlacaEmpresa").AddComponent<TextMesh>();
        Preenche(detalhes, detalhes.Grupo.gameObject);

        MontaPerfil(goTelas);

        ExplicaMissao missao = Tela<ExplicaMissao>(goTelas);
        missao.FadeAlphaDuration = DuracaoFade;
        missao.easeIn = LeanTweenType.easeOutCubic;
        missao.easeOut = LeanTweenType.easeInCubic;
        missao.Grupo = Grupo(missao.gameObject, "Grupo", false, 0f);
        Preenche(missao, missao.Grupo.gameObject);

        MontaMatriz(goTelas, regioes);

        // Os sliders desta tela são frações de 0 a 1 (o padrão de Deslizador em Preenche).
        ConfiguraEstadoInicial valores = Tela<ConfiguraEstadoInicial>(goTelas);
        valores.FadeAlphaDuration = DuracaoFade;
        valores.Grupo = Grupo(valores.gameObject, "Grupo", false, 0f);
        Preenche(valores, valores.Grupo.gameObject);

        TelaResumo resumo = Tela<TelaResumo>(goTelas);
        resumo.FadeAlphaDuration = DuracaoFade;
        resumo.Grupo = Grupo(resumo.gameObject, "Grupo", false, 0f);
        Preenche(resumo, resumo.Grupo.gameObject);

        return telas;
    }

    /// <summary>
    /// Perfil financeiro em 3 painéis. Os sliders cobrem os limites que ValidaCampos aceita
    /// (o do cheque especial guarda o valor positivo); os de recebimento vão de 0 a 100.
    /// </summary>
    private static void MontaPerfil(GameObject goTelas)
    {
        ConfiguraPerfil perfil = Tela<ConfiguraPerfil>(goTelas);
        perfil.FadeAlphaDuration = DuracaoFade;
        perfil.TelaInicial = 0;
        perfil.Grupos = new CanvasGroup[3];
        for (int i = 0; i < perfil.Grupos.Length; i++)
            perfil.Grupos[i] = Grupo(perfil.gameObject, "Painel" + i, false, 0f);

        GameObject painel = perfil.Grupos[0].gameObject;
        perfil.IF_SaldoInicial = Campo(painel, "IF_SaldoInicial");
        perfil.SL_SaldoInicial = Deslizador(painel, "SL_SaldoInicial", 10000f, 1000000f);
        perfil.IF_AplicacaoInicial = Campo(painel, "IF_AplicacaoInicial");
        perfil.SL_AplicacaoInicial = Deslizador(painel, "SL_AplicacaoInicial", 10000f, 100000f);
        perfil.IF_RendimentoAplicacao = Campo(painel, "IF_RendimentoAplicacao");
        perfil.IF_ChequeEspecial = Campo(painel, "IF_ChequeEspecial");
        perfil.SL_ChequeEspecial = Deslizador(painel, "SL_ChequeEspecial", 1000f, 30000f);
        perfil.IF_JurosCheque = Campo(painel, "IF_JurosCheque");
        perfil.IF_LimiteEmprestimo = Campo(painel, "IF_LimiteEmprestimo");
        perfil.SL_LimiteEmprestimo = Deslizador(painel, "SL_LimiteEmprestimo", 10000f, 100000f);
        perfil.IF_JurosEmprestimo = Campo(painel, "IF_JurosEmprestimo");

        painel = perfil.Grupos[1].gameObject;
        perfil.IF_CMV = Campo(painel, "IF_CMV");
        perfil.IF_Imposto = Campo(painel, "IF_Imposto");

        painel = perfil.Grupos[2].gameObject;
        perfil.IF_RecebimentoVista = Campo(painel, "IF_RecebimentoVista");
        perfil.SL_RecebimentoVista = Deslizador(painel, "SL_RecebimentoVista", 0f, 100f);
        perfil.IF_Recebimento30 = Campo(painel, "IF_Recebimento30");
        perfil.SL_Recebimento30 = Deslizador(painel, "SL_Recebimento30", 0f, 100f);
        perfil.IF_Recebimento60 = Campo(painel, "IF_Recebimento60");
        perfil.SL_Recebimento60 = Deslizador(painel, "SL_Recebimento60", 0f, 100f);
        perfil.IF_Recebimento90 = Campo(painel, "IF_Recebimento90");
        perfil.SL_Recebimento90 = Deslizador(painel, "SL_Recebimento90", 0f, 100f);
        perfil.IF_Recebimento120 = Campo(painel, "IF_Recebimento120");
        perfil.SL_Recebimento120 = Deslizador(painel, "SL_Recebimento120", 0f, 100f);

        // A barra empilhada: as partes ficam dentro da barra total, cuja largura é o máximo.
        GameObject barra = Filho(painel, "RT_RecebimentoTotal");
        perfil.RT_RecebimentoTotal = Rt(barra, 400, 30);
        perfil.RT_RecebimentoVista = Rt(Filho(barra, "RT_RecebimentoVista"), 0, 30);
        perfil.RT_Recebimento30 = Rt(Filho(barra, "RT_Recebimento30"), 0, 30);
        perfil.RT_Recebimento60 = Rt(Filho(barra, "RT_Recebimento60"), 0, 30);
        perfil.RT_Recebimento90 = Rt(Filho(barra, "RT_Recebimento90"), 0, 30);
        perfil.RT_Recebimento120 = Rt(Filho(barra, "RT_Recebimento120"), 0, 30);
    }

    /// <summary>
    /// Escolha da matriz. Grupos[0] é o painel das explicações, Grupos[1] o mapa. Cada painel tem
    /// em RegioesHolder uma imagem por região (na ordem dos ids); o mapa tem também um Toggle por
    /// região (com RadioConfig, num ToggleGroup) e a imagem "Flecha".
    /// </summary>
    private static void MontaMatriz(GameObject goTelas, List<DataRegiao> regioes)
    {
        ConfiguraMatriz matriz = Tela<ConfiguraMatriz>(goTelas);
        matriz.FadeAlphaDuration = DuracaoFade;
        CanvasGroup explicacao = Grupo(matriz.gameObject, "Explicacao", false, 0f);
        CanvasGroup mapa = Grupo(matriz.gameObject, "Mapa", false, 0f);
        matriz.Grupos = new CanvasGroup[] { explicacao, mapa };

        string[] textos =
        {
            "Escolha a região onde ficará a matriz da sua empresa.",
            "As regiões em amarelo estão liberadas para aluguel.",
            "As regiões em verde já são suas.",
            "Selecione uma região para ver seus dados e alugue a sua matriz."
        };
        matriz.Textos = new CanvasGroup[textos.Length];
        for (int i = 0; i < textos.Length; i++)
        {
            matriz.Textos[i] = Grupo(explicacao.gameObject, "Texto" + i, true, i == 0 ? 1f : 0f);
            Texto(matriz.Textos[i].gameObject, "Texto", textos[i]);
        }
        matriz.RadioButtonsExplicacao = Grupo(explicacao.gameObject, "RadioButtonsExplicacao", true, 0f);

        matriz.RegioesHolder = new GameObject[] { Filho(explicacao.gameObject, "Regioes"), Filho(mapa.gameObject, "Regioes") };
        ToggleGroup grupoRegioes = Filho(mapa.gameObject, "BotoesRegioes").AddComponent<ToggleGroup>();
        for (int i = 0; i < regioes.Count; i++)
        {
            Imagem(matriz.RegioesHolder[0], NomeRegiao(i));
            Imagem(matriz.RegioesHolder[1], NomeRegiao(i));
            Alternador(grupoRegioes.gameObject, NomeRegiao(i), grupoRegioes).gameObject.AddComponent<MaterialUI.RadioConfig>();
        }
        Rt(Imagem(mapa.gameObject, "Flecha").gameObject, 40, 40);

        Preenche(matriz, mapa.gameObject);
        matriz.BtProximo.interactable = false;
    }

    #endregion

    #region Tela de gerenciamento e seus painéis

    /// <summary>
    /// GerenciaEmpresa, com o HUD (canvasMain, escondido até o Init) e os painéis como filhos
    /// ativos, que o Awake dela procura.
    /// </summary>
    private static void MontaGerencia(GameObject goTelas, List<DataRegiao> regioes, RegrasGame regras, GameObject escritorio)
    {
        GerenciaEmpresa gerencia = Tela<GerenciaEmpresa>(goTelas);
        GameObject goGerencia = gerencia.gameObject;
        gerencia.DuracaoAnimacaoTelas = DuracaoFade;
        gerencia.EscalaMinimaTelas = 0.2f;
        gerencia.easeInTelas = LeanTweenType.easeInCubic;
        gerencia.easeOutTelas = LeanTweenType.easeOutCubic;
        gerencia.corBtProximoMes0 = Color.white;
        gerencia.corBtProximoMes1 = Color.green;

        // Precisa estar ativo no Awake, que pega o Slider e o Text de dentro dele.
        gerencia.mostradorEntrega = Filho(goGerencia, "mostradorEntrega");
        Deslizador(gerencia.mostradorEntrega, "slEntrega", 0f, 1f);
        Texto(gerencia.mostradorEntrega, "txtEntrega");

        // Uma partícula por faixa de rendimento (0 a 3).
        GameObject particulas = Objeto(escritorio, "ParticulasRendimento");
        gerencia.particulasRendimento = new ParticleSystem[4];
        for (int i = 0; i < gerencia.particulasRendimento.Length; i++)
            gerencia.particulasRendimento[i] = Objeto(particulas, "Particulas" + i).AddComponent<ParticleSystem>();

        GameObject hud = Filho(goGerencia, "canvasMain");
        gerencia.canvasMain = hud;
        gerencia.goFundoFimDeMes = Filho(hud, "goFundoFimDeMes");
        gerencia.goFundoFimDeMes.SetActive(false);
        gerencia.btProximoMes = Botao(hud, "btProximoMes");
        gerencia.btProximoMes.gameObject.SetActive(false);
        gerencia.btFimDeJogo = Botao(hud, "btFimDeJogo");
        gerencia.btFimDeJogo.gameObject.SetActive(false);
        // Os botões de tempo trazem a Image como targetGraphic (o Awake a converte em Image).
        Preenche(gerencia, hud);
        Explicacao(gerencia.txtCapitalDeGiroMain.gameObject, "Capital de giro: o dinheiro disponível para pagar estoque, salários e despesas.");
        Explicacao(gerencia.txtEstoqueMain.gameObject, "Estoque: o valor dos produtos guardados. Sem estoque não há vendas.");
        foreach (Button botao in new Button[] { gerencia.btPlayPauseMain, gerencia.btAceleraMain, gerencia.btProximoMes })
            botao.gameObject.AddComponent<AudioOnMouseEvent>();
        goGerencia.AddComponent<AudioOnWindowChange>();
        gerencia.ObjetosParaDesativar = new GameObject[] { hud };
        hud.SetActive(false);

        MontaLogs(goGerencia);
        MontaGrafico(goGerencia);
        // As barras de demanda são frações da largura de rtReference.
        IndicadorDemanda indicador = Filho(goGerencia, "IndicadorDemanda").AddComponent<IndicadorDemanda>();
        indicador.holder = Filho(indicador.gameObject, "holder").AddComponent<HolderDemanda>();
        indicador.holder.rtReference = Rt(Filho(indicador.holder.gameObject, "rtReference"), 200, 20);
        MontaArmazem(goGerencia, regioes, regras, escritorio);
        MontaRH(goGerencia);
        MontaRelatorio(goGerencia);
        MontaRelatorioFuncionarios(goGerencia);
        MontaEstoque(goGerencia, regras);
        MontaFinanceiro(goGerencia);
        MontaContabilidade(goGerencia);
        MontaFilial(goGerencia, regioes);
        MontaMarketing(goGerencia);
    }

    /// <summary>
    /// O Init dos logs esconde a primeira Scrollbar do ContainerLogs pelo CanvasGroup dela.
    /// </summary>
    private static void MontaLogs(GameObject goGerencia)
    {
        LogsController logs = Filho(goGerencia, "LogsController").AddComponent<LogsController>();
        logs.tweenIn = LeanTweenType.easeInCubic;
        logs.tweenOut = LeanTweenType.easeOutCubic;
        GameObject container = Filho(logs.gameObject, "ContainerLogs");
        logs.ContainerLogs = Rt(container, 235, 150);
        logs.TextContainer = Texto(container, "TextContainer");
        GameObject barra = Filho(container, "Scrollbar");
        barra.AddComponent<Scrollbar>();
        barra.AddComponent<CanvasGroup>();
    }

    /// <summary>
    /// O tamanho do gráfico é a escala de GraficoFundo; os divisores têm um Text filho cada e o
    /// mesmo pai, com RectTransform.
    /// </summary>
    private static void MontaGrafico(GameObject goGerencia)
    {
        GraficoMonetario grafico = Filho(goGerencia, "GraficoMonetario").AddComponent<GraficoMonetario>();
        GameObject fundo = Objeto(grafico.gameObject, "GraficoFundo");
        fundo.transform.localScale = new Vector3(300f, 100f, 1f);
        grafico.GraficoFundo = fundo.transform;
        GameObject divisores = Filho(grafico.gameObject, "Divisores");
        Rt(divisores, 300, 100);
        grafico.rtDivider1 = Rt(Filho(divisores, "rtDivider1"), 60, 2);
        Texto(grafico.rtDivider1.gameObject, "txtVendas");
        grafico.rtDivider2 = Rt(Filho(divisores, "rtDivider2"), 60, 2);
        Texto(grafico.rtDivider2.gameObject, "txtDespesas");
    }

    /// <summary>
    /// As caixas 3D do armazém: um EstoqueHolder a cada EstoqueGanhoExpansao do maior estoque
    /// possível (todas as regiões e todos os níveis) e um UpgradeHolder por nível do armazém.
    /// </summary>
    private static void MontaArmazem(GameObject goGerencia, List<DataRegiao> regioes, RegrasGame regras, GameObject escritorio)
    {
        ControleDeEstoque controle = Objeto(goGerencia, "ControleDeEstoque").AddComponent<ControleDeEstoque>();
        GameObject armazem = Objeto(escritorio, "Armazem");

        float capacidade = (regras.EstoqueNivelMaximo - 1) * (float)regras.EstoqueGanhoExpansao;
        foreach (DataRegiao regiao in regioes)
            capacidade += regiao.EstoqueArmazenavel;
        int grupos = Math.Max(2, (int)(capacidade / Math.Max(1, regras.EstoqueGanhoExpansao))) + 1;

        controle.GrupoDeCaixas = Objeto(armazem, "GrupoDeCaixas");
        for (int i = 0; i < grupos; i++)
        {
            EstoqueHolder caixas = Objeto(controle.GrupoDeCaixas, "Caixas_" + i.ToString("D2")).AddComponent<EstoqueHolder>();
            caixas.id = i;
            for (int j = 0; j < 4; j++)
                Objeto(caixas.gameObject, "Caixa_" + j).AddComponent<Renderer>();
        }

        controle.GrupoDeUpgrades = Objeto(armazem, "GrupoDeUpgrades");
        for (int i = 0; i < Math.Max(1, regras.EstoqueNivelMaximo); i++)
        {
            UpgradeHolder nivel = Objeto(controle.GrupoDeUpgrades, "Upgrade_" + i).AddComponent<UpgradeHolder>();
            nivel.Id = i;
            nivel.PosicaoCamera = new Vector3(0f, 5f + i, -10f - 2f * i);
        }
    }

    /// <summary>
    /// Painel de RH. A linha de referência (HolderFuncionarioUI com seus botões) fica no quadro
    /// de funcionários, que está ativo no Awake: o painel a clona até o maior PessoalMax.
    /// </summary>
    private static void MontaRH(GameObject goGerencia)
    {
        TelaRH rh = Filho(goGerencia, "TelaRH").AddComponent<TelaRH>();
        rh.GrupoGeral = Grupo(rh.gameObject, "GrupoGeral", true, 0f);
        GameObject geral = rh.GrupoGeral.gameObject;
        rh.ButtonQuadro = Botao(geral, "ButtonQuadro");
        rh.ButtonVisualizacao = Botao(geral, "ButtonVisualizacao");
        rh.ButtonContratar = Botao(geral, "ButtonContratar");
        rh.TelaVisualizacao = Filho(geral, "TelaVisualizacao");
        rh.TelaEdicao = Filho(geral, "TelaEdicao");
        rh.TelaTreinamento = Filho(geral, "TelaTreinamento");

        GameObject lista = Filho(rh.TelaVisualizacao, "Lista");
        Rt(lista, 600, 300);
        rh.rtFuncionarios = Rt(Filho(lista, "rtFuncionarios"), 600, 300);
        rh.ReferenciaFuncionarioUI = LinhaFuncionario(rh.rtFuncionarios.gameObject);

        GameObject edicao = rh.TelaEdicao;
        rh.TxtNomeRegiaoEd = Texto(edicao, "TxtNomeRegiaoEd");
        rh.TxtDespesaEd = Texto(edicao, "TxtDespesaEd");
        rh.TxtFuncionariosEd = Texto(edicao, "TxtFuncionariosEd");
        rh.TxtEstruturaEd = Texto(edicao, "TxtEstruturaEd");

        // Treinamento: 3 opções num ToggleGroup e a duração de cada uma.
        GameObject treino = rh.TelaTreinamento;
        rh.TxtTreinoFuncionarioId = Texto(treino, "TxtTreinoFuncionarioId");
        rh.TxtTreinoSalario = Texto(treino, "TxtTreinoSalario");
        rh.TxtTreinoCusto = Texto(treino, "TxtTreinoCusto");
        rh.ImgTreinoRosto = Imagem(treino, "ImgTreinoRosto");
        rh.SlTreinoRendimento = Deslizador(treino, "SlTreinoRendimento", 0f, 1f);
        rh.RtTreinoGanho = Rt(Filho(treino, "RtTreinoGanho"), 0, 20);
        rh.RtTreinoGanho.gameObject.SetActive(false);
        rh.toggleGroupTreino = Filho(treino, "toggleGroupTreino").AddComponent<ToggleGroup>();
        rh.toggleGroupTreino.allowSwitchOff = true;
        rh.txtTreinoDuracao = new Text[3];
        for (int i = 0; i < rh.txtTreinoDuracao.Length; i++)
        {
            Alternador(rh.toggleGroupTreino.gameObject, "Treino" + i, rh.toggleGroupTreino);
            rh.txtTreinoDuracao[i] = Texto(treino, "txtTreinoDuracao" + i);
        }
        treino.SetActive(false);

        Preenche(rh, rh.TelaVisualizacao);
    }

    /// <summary>
    /// Linha de funcionário (modelo clonado pelos painéis de RH); os sliders têm a Image de
    /// preenchimento que EditaDados colore.
    /// </summary>
    private static RectTransform LinhaFuncionario(GameObject pai)
    {
        GameObject linha = Filho(pai, "Funcionario UI");
        Preenche(linha.AddComponent<HolderFuncionarioUI>(), linha);
        return Rt(linha, 600, 40);
    }

    private static void MontaRelatorio(GameObject goGerencia)
    {
        TelaRelatorio relatorio = Filho(goGerencia, "TelaRelatorio").AddComponent<TelaRelatorio>();
        relatorio.GrupoFundo = Grupo(relatorio.gameObject, "GrupoFundo", false, 0f);
        relatorio.GrupoGeral = Grupo(relatorio.gameObject, "GrupoGeral", false, 0f);
        Preenche(relatorio, relatorio.GrupoGeral.gameObject);
    }

    /// <summary>
    /// Relatório de funcionários: a linha de referência é clonada no Awake até a soma dos
    /// PessoalMax, por isso o grupo começa ativo (transparente).
    /// </summary>
    private static void MontaRelatorioFuncionarios(GameObject goGerencia)
    {
        TelaRelatorioFuncionarios relatorio = Filho(goGerencia, "TelaRelatorioFuncionarios").AddComponent<TelaRelatorioFuncionarios>();
        relatorio.GrupoGeral = Grupo(relatorio.gameObject, "GrupoGeral", true, 0f);
        GameObject lista = Filho(relatorio.GrupoGeral.gameObject, "Lista");
        Rt(lista, 600, 300);
        relatorio.RtFuncionarios = Rt(Filho(lista, "RtFuncionarios"), 600, 300);
        relatorio.ReferenciaFuncionarioUI = LinhaFuncionario(relatorio.RtFuncionarios.gameObject);
        Preenche(relatorio, relatorio.GrupoGeral.gameObject);
    }

    /// <summary>
    /// Painel de estoque (HolderEstoqueUI com CanvasGroup no próprio objeto): as 5 linhas de
    /// compra na ordem à vista, 30, 60, 90 e 120 dias; uma linha de expansão por nível acima do
    /// primeiro; e a célula modelo do histórico.
    /// </summary>
    private static void MontaEstoque(GameObject goGerencia, RegrasGame regras)
    {
        TelaEstoque tela = Filho(goGerencia, "TelaEstoque").AddComponent<TelaEstoque>();
        GameObject goUI = Filho(tela.gameObject, "estoqueUI");
        Rt(goUI, 800, 500);
        HolderEstoqueUI ui = goUI.AddComponent<HolderEstoqueUI>();
        ui.Grupo = goUI.AddComponent<CanvasGroup>();
        tela.estoqueUI = ui;

        ui.rtEstoqueAtual = Rt(Filho(goUI, "rtEstoqueAtual"), 400, 30);
        ui.slEstoqueAtual = Deslizador(ui.rtEstoqueAtual.gameObject, "slEstoqueAtual", 0f, 1f);
        ui.txtEstoqueAtual = Texto(ui.rtEstoqueAtual.gameObject, "txtEstoqueAtual");
        ui.rtBarraCompra = Rt(Filho(ui.rtEstoqueAtual.gameObject, "rtBarraCompra"), 0, 30);

        GameObject compra = Filho(goUI, "rtCompra");
        ui.rtCompra = Rt(compra, 800, 400);
        foreach (string prazo in new string[] { "AVista", "30Dias", "60Dias", "90Dias", "120Dias" })
            LinhaCompra(compra, prazo);
        ui.ifCompraEstoque = Campo(compra, "ifCompraEstoque");
        ui.txtCompraMinima = Texto(compra, "txtCompraMinima");
        ui.txtValorTotalCompra = Texto(compra, "txtValorTotalCompra");
        ui.txtDescontoTotalCompra = Texto(compra, "txtDescontoTotalCompra");
        ui.btComprarEstoque = Botao(compra, "btComprarEstoque");

        GameObject estrutura = Filho(goUI, "rtEstutura");
        ui.rtEstutura = Rt(estrutura, 800, 400);
        ui.txtNivelAtual = Texto(estrutura, "txtNivelAtual");
        ui.txtEstoqueMax = Texto(estrutura, "txtEstoqueMax");
        for (int i = 0; i < regras.EstoqueNivelMaximo - 1; i++)
        {
            HolderExpansaoEstoque expansao = Filho(estrutura, "Expansao_" + i).AddComponent<HolderExpansaoEstoque>();
            Preenche(expansao, expansao.gameObject);
        }

        GameObject historico = Filho(goUI, "rtHistorico");
        ui.rtHistorico = Rt(historico, 800, 400);
        ui.rtCampoReferencia = Celula(historico);
        ui.txtAno = Texto(historico, "txtAno", "Ano 1");
        ui.btAnoMenos = Botao(historico, "btAnoMenos");
        ui.btAnoMais = Botao(historico, "btAnoMais");

        Preenche(ui, goUI);
    }

    private static void LinhaCompra(GameObject pai, string prazo)
    {
        GameObject go = Filho(pai, "Compra" + prazo);
        HolderCompraEstoqueUI linha = go.AddComponent<HolderCompraEstoqueUI>();
        linha.StringParaFuncoes = prazo;
        linha.Grupo = Rt(go, 600, 40);
        linha.ifPercentual = Campo(go, "ifPercentual");
        linha.slPercentual = Deslizador(go, "slPercentual", 0f, 100f);
        linha.txtDesconto = Texto(go, "txtDesconto", "Desconto de #%");
        linha.txtTotal = Texto(go, "txtTotal");
    }

    /// <summary>
    /// Painel financeiro: o histórico da aplicação e o do empréstimo são grades feitas a partir de
    /// uma célula modelo dentro de goHistorico.
    /// </summary>
    private static void MontaFinanceiro(GameObject goGerencia)
    {
        TelaFinanceiro tela = Filho(goGerencia, "TelaFinanceiro").AddComponent<TelaFinanceiro>();
        GameObject goUI = Filho(tela.gameObject, "financeiroUI");
        Rt(goUI, 800, 500);
        HolderFinanceiro ui = goUI.AddComponent<HolderFinanceiro>();
        ui.Grupo = goUI.GetComponent<CanvasGroup>();
        tela.financeiroUI = ui;
        ui.goGrupoAno = Filho(goUI, "goGrupoAno");
        ui.txtAno = Texto(ui.goGrupoAno, "txtAno", "Ano 1");

        HolderFinanceiroAplicacao aplicacao = Filho(goUI, "aplicacaoUI").AddComponent<HolderFinanceiroAplicacao>();
        aplicacao.goMovimentacao = Filho(aplicacao.gameObject, "goMovimentacao");
        aplicacao.goHistorico = Filho(aplicacao.gameObject, "goHistorico");
        aplicacao.rtCampoReferencia = Celula(aplicacao.goHistorico);
        Preenche(aplicacao, aplicacao.goMovimentacao);
        ui.aplicacaoUI = aplicacao;

        HolderFinanceiroEmprestimo emprestimo = Filho(goUI, "emprestimoUI").AddComponent<HolderFinanceiroEmprestimo>();
        emprestimo.goMovimentacao = Filho(emprestimo.gameObject, "goMovimentacao");
        emprestimo.goHistorico = Filho(emprestimo.gameObject, "goHistorico");
        emprestimo.rtCampoReferencia = Celula(emprestimo.goHistorico);
        Preenche(emprestimo, emprestimo.goMovimentacao);
        ui.emprestimoUI = emprestimo;
    }

    /// <summary>
    /// Contabilidade: FluxoDeCaixa, DRE e BalancoHistorico ficam sob o objeto da tela, fora do
    /// painel que é escondido. O fluxo já tem os 12 meses do primeiro ano, que o painel lê ao
    /// iniciar (GerenciaEmpresa.Init o refaz).
    /// </summary>
    private static void MontaContabilidade(GameObject goGerencia)
    {
        TelaContabilidade tela = Filho(goGerencia, "TelaContabilidade").AddComponent<TelaContabilidade>();
        Objeto(tela.gameObject, "FluxoDeCaixa").AddComponent<FluxoDeCaixa>().m_oManager = new Manager(12);
        Objeto(tela.gameObject, "DRE").AddComponent<DRE>();
        Objeto(tela.gameObject, "BalancoHistorico").AddComponent<BalancoHistorico>();

        GameObject goUI = Filho(tela.gameObject, "contabilidadeUI");
        Rt(goUI, 800, 500);
        HolderContabilidade ui = goUI.AddComponent<HolderContabilidade>();
        ui.Grupo = goUI.GetComponent<CanvasGroup>();
        tela.contabilidadeUI = ui;
        ui.txtAno = Texto(goUI, "txtAno", "Ano 1");

        ui.fluxoUI = Filho(goUI, "fluxoUI").AddComponent<HolderContFluxo>();
        ui.fluxoUI.rtCampoReferencia = Celula(Filho(ui.fluxoUI.gameObject, "Tabela"));
        ui.histBalanceteUI = Filho(goUI, "histBalanceteUI").AddComponent<HolderContHistBalancete>();
        ui.histBalanceteUI.rtCampoReferencia = Celula(Filho(ui.histBalanceteUI.gameObject, "Tabela"));
        ui.dreUI = Filho(goUI, "dreUI").AddComponent<HolderContDRE>();
        ui.dreUI.rtCampoReferencia = Celula(Filho(ui.dreUI.gameObject, "Tabela"));
    }

    /// <summary>
    /// Filiais: em goRegioes uma imagem por região e, fora dele, um Toggle por região, os dois
    /// com nomes que ordenam na ordem dos ids.
    /// </summary>
    private static void MontaFilial(GameObject goGerencia, List<DataRegiao> regioes)
    {
        TelaFilial tela = Filho(goGerencia, "TelaFilial").AddComponent<TelaFilial>();
        GameObject goUI = Filho(tela.gameObject, "filialUI");
        Rt(goUI, 800, 500);
        HolderFilial ui = goUI.AddComponent<HolderFilial>();
        ui.Grupo = goUI.GetComponent<CanvasGroup>();
        tela.filialUI = ui;

        ui.goRegioes = Filho(goUI, "goRegioes");
        ToggleGroup grupoRegioes = Filho(goUI, "BotoesRegioes").AddComponent<ToggleGroup>();
        for (int i = 0; i < regioes.Count; i++)
        {
            Imagem(ui.goRegioes, NomeRegiao(i));
            Rt(Alternador(grupoRegioes.gameObject, NomeRegiao(i), grupoRegioes).gameObject, 80, 40);
        }

        GameObject popUp = Filho(goUI, "popUpDemanda");
        Rt(popUp, 200, 120);
        ui.popUpDemanda = popUp.AddComponent<PopUpDemanda>();
        ui.popUpDemanda.Grupo = popUp.AddComponent<CanvasGroup>();
    }

    private static void MontaMarketing(GameObject goGerencia)
    {
        TelaMarketing tela = Filho(goGerencia, "TelaMarketing").AddComponent<TelaMarketing>();
        GameObject goUI = Filho(tela.gameObject, "marketingUI");
        Rt(goUI, 800, 500);
        tela.marketingUI = goUI.AddComponent<HolderMarketing>();
        tela.marketingUI.Grupo = goUI.GetComponent<CanvasGroup>();
        // Sem campanha na região aparece a duração; com ela, os dias que passaram.
        tela.marketingUI.goDuracao = Filho(goUI, "goDuracao");
        tela.marketingUI.txtSlDuracao = Texto(tela.marketingUI.goDuracao, "txtSlDuracao");
        tela.marketingUI.goDiasRestantes = Filho(goUI, "goDiasRestantes");
        tela.marketingUI.slDiasRestantes = Deslizador(tela.marketingUI.goDiasRestantes, "slDiasRestantes", 0f, 1f);
    }

    #endregion

    #region Escritório (cenário 3D)

    /// <summary>
    /// O cenário: um equipamento e um funcionário por vaga de todas as regiões e as animações da
    /// sala do chefe (clipes entrar, falar e sair, nesta ordem).
    /// </summary>
    private static void MontaEscritorio(GameObject escritorio, FuncionarioController funcionarios, List<DataRegiao> regioes)
    {
        int vagas = 0;
        foreach (DataRegiao regiao in regioes)
            vagas += regiao.PessoalMax;

        funcionarios.GrupoEquipamentos = Objeto(escritorio, "Equipamentos");
        funcionarios.GrupoFuncionarios = Objeto(escritorio, "Funcionarios");
        for (int i = 0; i < vagas; i++)
        {
            Objeto(funcionarios.GrupoEquipamentos, "Equipamento_" + i.ToString("D2")).AddComponent<EquipamentoHolder>().Id = i;
            GameObject funcionario = Objeto(funcionarios.GrupoFuncionarios, "Funcionario_" + i.ToString("D2"));
            funcionario.AddComponent<Animator>();
            funcionario.AddComponent<FuncionarioHolder>().Id = i;
        }

        FuncionariosExternos externos = Objeto(escritorio, "FuncionariosExternos").AddComponent<FuncionariosExternos>();
        externos.anmPorta = Animado(externos.gameObject, "Porta");
        externos.anmChefe = Animado(externos.gameObject, "Chefe");
        externos.anmChefe.gameObject.AddComponent<FuncionarioHolder>();
        externos.anmFuncHomem = Animado(externos.gameObject, "FuncionarioHomem");
        externos.anmFuncMulher = Animado(externos.gameObject, "FuncionarioMulher");
        // Os eventos das animações chamam estes sons.
        externos.anmPorta.gameObject.AddComponent<AudioPorta>();
        externos.anmChefe.gameObject.AddComponent<AudioChefe>();
        externos.anmFuncHomem.gameObject.AddComponent<AudioFuncionarioFalando>().IsHomem = true;
        externos.anmFuncMulher.gameObject.AddComponent<AudioFuncionarioFalando>();
    }

    private static Animator Animado(GameObject pai, string nome)
    {
        Animator animator = Objeto(pai, nome).AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip[]
        {
            new AnimationClip { name = "Entrar", length = 1f },
            new AnimationClip { name = "Falar", length = 2f },
            new AnimationClip { name = "Sair", length = 3f }
        });
        return animator;
    }

    #endregion

    #region Laboratório

    /// <summary>
    /// O laboratório antigo de contabilidade (OnGUI); não tem valores de inspector de lógica.
    /// </summary>
    public static void CenaLaboratorio()
    {
        Objeto(null, "Interface").AddComponent<Interface>();
    }

    #endregion

    #region Ferramentas do editor

    /// <summary>
    /// As ferramentas de editor que, ao acordar, gravam as regras do seu inspector (os valores
    /// padrão de RegrasGame) em Resources/Data/RegrasGame.xml, abaixo de Application.dataPath.
    /// </summary>
    public static void CenaFerramentas()
    {
        GameObject go = Objeto(null, "Ferramentas");
        go.AddComponent<ConstantesGame>();
        go.AddComponent<CriaXmlRegras>();
    }

    #endregion

    #region Auxiliares

    /// <summary>
    /// Objeto sem RectTransform (lógico ou 3D), filho de pai (raiz se pai for null).
    /// </summary>
    private static GameObject Objeto(GameObject pai, string nome)
    {
        GameObject go = new GameObject(nome);
        if (pai != null)
            go.transform.SetParent(pai.transform);
        return go;
    }

    /// <summary>
    /// Objeto de interface: com RectTransform, filho de pai.
    /// </summary>
    private static GameObject Filho(GameObject pai, string nome)
    {
        GameObject go = new GameObject(nome);
        go.AddComponent<RectTransform>();
        if (pai != null)
            go.transform.SetParent(pai.transform);
        return go;
    }

    private static RectTransform Rt(GameObject go, float largura, float altura)
    {
        RectTransform rt = go.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(largura, altura);
        return rt;
    }

    /// <summary>
    /// Tela do TelaController: o componente começa desligado, o objeto ativo.
    /// </summary>
    private static T Tela<T>(GameObject pai) where T : Behaviour
    {
        T tela = Filho(pai, typeof(T).Name).AddComponent<T>();
        tela.enabled = false;
        return tela;
    }

    private static CanvasGroup Grupo(GameObject pai, string nome, bool ativo, float alpha)
    {
        GameObject go = Filho(pai, nome);
        Rt(go, 800, 500);
        CanvasGroup grupo = go.AddComponent<CanvasGroup>();
        grupo.alpha = alpha;
        go.SetActive(ativo);
        return grupo;
    }

    private static Text Texto(GameObject pai, string nome, string texto = "")
    {
        Text t = Filho(pai, nome).AddComponent<Text>();
        t.text = texto;
        return t;
    }

    /// <summary>
    /// Explicação que aparece ao passar o mouse sobre o objeto e some ao sair dele.
    /// </summary>
    private static void Explicacao(GameObject go, string texto)
    {
        go.AddComponent<PopUpExplicacao>().Text = texto;
        go.AddComponent<PopUpExplicacaoContainer>();
    }

    private static Image Imagem(GameObject pai, string nome)
    {
        return Filho(pai, nome).AddComponent<Image>();
    }

    /// <summary>
    /// Botão com a Image do próprio objeto como targetGraphic.
    /// </summary>
    private static Button Botao(GameObject pai, string nome)
    {
        GameObject go = Filho(pai, nome);
        Button botao = go.AddComponent<Button>();
        botao.targetGraphic = go.AddComponent<Image>();
        return botao;
    }

    private static InputField Campo(GameObject pai, string nome)
    {
        InputField campo = Filho(pai, nome).AddComponent<InputField>();
        campo.textComponent = Texto(campo.gameObject, "Text");
        return campo;
    }

    /// <summary>
    /// Slider com fundo ("Background", que ConfiguraPerfil não recolore) e a Image de
    /// preenchimento em fillRect.
    /// </summary>
    private static Slider Deslizador(GameObject pai, string nome, float minimo, float maximo)
    {
        Slider slider = Filho(pai, nome).AddComponent<Slider>();
        Rt(slider.gameObject, 200, 20);
        Imagem(slider.gameObject, "Background");
        slider.fillRect = Rt(Imagem(slider.gameObject, "Fill").gameObject, 200, 20);
        slider.maxValue = maximo;
        slider.minValue = minimo;
        return slider;
    }

    private static Toggle Alternador(GameObject pai, string nome, ToggleGroup grupo)
    {
        Toggle toggle = Filho(pai, nome).AddComponent<Toggle>();
        toggle.group = grupo;
        return toggle;
    }

    /// <summary>
    /// Célula modelo de uma grade de histórico (GameController.CriaListaCampos): um RectTransform
    /// com um Text filho.
    /// </summary>
    private static RectTransform Celula(GameObject pai)
    {
        GameObject celula = Filho(pai, "rtCampoReferencia");
        Texto(celula, "Text");
        return Rt(celula, 100, 20);
    }

    /// <summary>
    /// Nomes que, ordenados, seguem a ordem dos ids das regiões.
    /// </summary>
    private static string NomeRegiao(int id)
    {
        return "Regiao_" + id.ToString("D2");
    }

    /// <summary>
    /// Como o preenchimento da cena, mas sob o pai escolhido (o grupo que aparece e some com a
    /// tela): cria um filho para cada campo público de objeto ou componente de 'componente' que
    /// ainda está vazio, com os controles já montados (Campo, Deslizador, Botao).
    /// </summary>
    private static void Preenche(Component componente, GameObject pai)
    {
        foreach (FieldInfo campo in componente.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type tipo = campo.FieldType;
            if (campo.IsInitOnly || campo.IsDefined(typeof(HideInInspector), false) || campo.GetValue(componente) != null)
                continue;

            object valor;
            if (tipo == typeof(GameObject))
                valor = Filho(pai, campo.Name);
            else if (tipo == typeof(Text))
                valor = Texto(pai, campo.Name);
            else if (tipo == typeof(InputField))
                valor = Campo(pai, campo.Name);
            else if (tipo == typeof(Slider))
                valor = Deslizador(pai, campo.Name, 0f, 1f);
            else if (tipo == typeof(Button))
                valor = Botao(pai, campo.Name);
            else if (tipo == typeof(RectTransform))
                valor = Filho(pai, campo.Name).GetComponent<RectTransform>();
            else if (typeof(Component).IsAssignableFrom(tipo) && !tipo.IsAbstract && tipo != typeof(Transform))
                valor = Filho(pai, campo.Name).AddComponent(tipo);
            else
                continue;
            campo.SetValue(componente, valor);
        }
    }

    #endregion
}
