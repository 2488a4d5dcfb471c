/*
 * Holds one employee's status, dates, salary and productivity (Rendimento), and moves them forward
 * one game day at a time. The three-argument constructor sets the start date and status.
 * TrabalhaDia steps the status from hiring to trial to working, through training or dismissal.
 * Fato adds or removes productivity for company events. Both constructors take the region and
 * employee controllers from GameController, and the employee controller's Regras supplies the rule
 * values. Members marked XmlIgnore are left out of XML serialization.
 */
using UnityEngine;
using NorvaTia;

[System.Serializable]
public class Funcionario {
	/// <summary>
	/// A enum  com o status atual do funcionario.
	/// </summary>
	public enum EnumStatus
	{
		EmContratacao,
		EmExperiencia,
		Trabalhando,
		EmTreinamento,
		Demitido
	}
	FuncionarioController _controller;
	private RegioesController _rc;
	[System.Xml.Serialization.XmlIgnoreAttribute]
	public int RegiaoId;
	/// <summary>
	/// Training gains add up here, and each raise request in TrabalhaDia spends 0.12 of the total.
	/// </summary>
	float _retornoTreinamentoAcumulado;
	/// <summary>
	/// Working days since the last raise or request, compared with PeriodoMaxSemAumento.
	/// </summary>
	int _diasSemPedirAumento = 0;
	
	
	/// <summary>
	/// Sets only the controller references; XmlSerializer needs a parameterless constructor to
	/// create instances.
	/// </summary>
	public Funcionario() {
		GameController gc = GameController.GetInstance();
		_rc = gc.GetRegioesController();
		_controller = gc.GetFuncionarioController();
	}
	
	public Funcionario(int regiaoId, bool emergencial, int diasNoMes) {
		GameController gc = GameController.GetInstance();
		EmpresaController ec = gc.GetEmpresaController();
		_rc = gc.GetRegioesController();
		_controller = gc.GetFuncionarioController();
		
		RegiaoId = regiaoId;
		Id = _controller.PegaId();
		SalarioAtual = _rc.RegioesData[RegiaoId].SalarioMin;
		
			// An emergency hire starts the trial today. Otherwise the start date is
			// PeriodoDeContratacao days ahead with one rollover: in a 30-day month, day 28 plus 5
			// days gives day 3 of the next month, and month 12 wraps to month 1 of the next year.
			if(emergencial) {
				Status = EnumStatus.EmExperiencia;
				Dia = ec.Dia;
				Mes = ec.Mes;
				Ano = ec.Ano;
			}
			else {
				Status = EnumStatus.EmContratacao;
				// Counting up from minus the hiring period, DiasNaEmpresa reaches 0 on the start
				// day.
				DiasNaEmpresa = -_controller.Regras.PeriodoDeContratacao;				
				Dia = ec.Dia + _controller.Regras.PeriodoDeContratacao;
				if(Dia > diasNoMes) {
					Dia -= diasNoMes;
					Mes = ec.Mes+1;
					if(Mes > 12) {
						Mes = 1;
						Ano = ec.Ano+1;
					}
					else {
						Ano = ec.Ano;
					}
				}
				else {
					Mes = ec.Mes;
					Ano = ec.Ano;
				}
			}
		}
		
	public EnumStatus Status {get; private set;}  
	public int Id {get; private set;}   
	public int Dia {get; set;} 
	public int Mes {get; private set;}   
	public int Ano {get; private set;}   
	public float SalarioAtual {get; private set;}   
	public int DiasNaEmpresa {get; private set;}   
	public int DiasParaDemissao {get; private set;}    	
	public int DiasDeTreinamentoRestante {
		get {
			return (TreinoAtual == null ? 0 : TreinoAtual.duracaoDias - TreinoAtual.contagemDeDias);
		}
	}
	[System.Xml.Serialization.XmlIgnoreAttribute]
	public float Rendimento {get; private set;}   
	[System.Xml.Serialization.XmlIgnoreAttribute]
	public bool PediuAumento {get; set;} 
	[System.Xml.Serialization.XmlIgnoreAttribute]
	public int PeriodoDeExperienciaRestante {
      get {
			// Drops to 0 and below once the trial days are used up, which ends the trial in
			// TrabalhaDia.
			return _controller.Regras.PeriodoDeExperiencia - DiasNaEmpresa;
		}
	}
	[System.Xml.Serialization.XmlIgnoreAttribute]
	public bool SeDemitiu {get; private set;}  
	public bool PodeIniciar {get; private set;} 
	public DataTreino TreinoAtual 			{get; private set;}

    public void IniciarDemissao(bool PedidoProprio) {
        Status = EnumStatus.Demitido;
        // Counted down each day in TrabalhaDia.
        DiasParaDemissao = 30;
        SeDemitiu = PedidoProprio;
    }
	
	public void IniciarTreinamento(DataTreino treino) {
		Status = EnumStatus.EmTreinamento;
		// Halved while training. The halved value is stored in the training record and added back
		// when training ends, which restores the earlier level plus any Fato changes made in
		// between.
		Rendimento = Rendimento/2;
		TreinoAtual = treino;
		TreinoAtual.rendimentoPosTreino = Rendimento;
		// Here ganhoRendimento only adds to the raise-request credit; the gain itself phases in
		// later, in the Trabalhando branch.
		_retornoTreinamentoAcumulado += TreinoAtual.ganhoRendimento;
	}
	
	public void Fato(FuncionarioController.Fato fato) {
		
			// Events affect only employees who are working or training.
			if(Status == EnumStatus.Demitido || Status == EnumStatus.EmExperiencia || Status == EnumStatus.EmContratacao)
				return;
			
			Debug.Log("FATO: "+fato);
			
			switch(fato) {
				case FuncionarioController.Fato.AumentoDeSalario:
        			Rendimento += _controller.Regras.RendPorAumento;   
					break;
				case FuncionarioController.Fato.ContrataFuncionario:
        			Rendimento += _controller.Regras.RendPorNovoColega;  
					break;
				case FuncionarioController.Fato.FuncionarioDemitido:
					Rendimento -= _controller.Regras.PerdaRendPorDemissao;
					break;
				case FuncionarioController.Fato.ExpandeEstoque:
					Rendimento += _controller.Regras.RendPorExpansao;
					break;
				case FuncionarioController.Fato.ExpandeFilial:
        			Rendimento += _controller.Regras.RendPorFilial;
					break;
				case FuncionarioController.Fato.SaldoNegativo:
        			Rendimento -= _controller.Regras.PerdaRendPorSaldoNegativo;
					break;
				case FuncionarioController.Fato.NaoGanhaAumento:
        			Rendimento -= _controller.Regras.PerdaRendPorNaoGanharAumento;
					break;
				case FuncionarioController.Fato.NovoMarketing:
        			Rendimento += _controller.Regras.RendPorMarketing;
					break;
					
			}
	}
	/// <summary>
	/// Ira aumentar em um percentual o salario deste funcionario
	/// </summary>
	/// <param name="percentual">Percentual.</param>
	public void AumentarSalario(float percentual) {
		// percentual is a fraction, so 0.1 turns 1000 into 1100.
		SalarioAtual = SalarioAtual * (1+percentual);
		_diasSemPedirAumento = 0;
		Fato(FuncionarioController.Fato.AumentoDeSalario);
	}
	
	public void InicarTrabalhos() {
		Status = EnumStatus.EmExperiencia;
		EmpresaController ec = GameController.GetInstance().GetEmpresaController();
		Mes = ec.Mes;
		Dia = ec.Dia;        
		Ano = ec.Ano;        
		PodeIniciar = false;
	}

	public void TrabalhaDia() {
		DiasNaEmpresa++;
		switch(Status) {
			case EnumStatus.EmContratacao:
				// Reached on the start day; PodeIniciar stays true until InicarTrabalhos clears
				// it.
				if(DiasNaEmpresa > -1) {
					PodeIniciar = true;
				}
				break;
			case EnumStatus.EmExperiencia:
				// During the trial, productivity follows the controller's curve by day; after it,
				// the status becomes Trabalhando at the standard productivity.
				if(PeriodoDeExperienciaRestante > 0)
					Rendimento = _controller.RendimentoEmExperiencia(DiasNaEmpresa);
				else {
					Status = EnumStatus.Trabalhando;
					Rendimento = _controller.Regras.RendimentoPadrao + UnityEngine.Random.Range(25, 25) * 0.001f;
				}
				break;
			case EnumStatus.Trabalhando:
				if(TreinoAtual != null) {
					// Takes out the previous partial gain before adding the new one, so only the
					// current share is counted.
					Rendimento -= TreinoAtual.ganhoParcial;
					TreinoAtual.contagemDeDias--;
					// The count runs down from duracaoDias, so the gain grows to its full size:
					// with a gain of 0.1 over 5 days, the shares are 0.02, 0.04 and so on up to
					// 0.1 at count 0, when TreinoAtual is cleared.
					TreinoAtual.ganhoParcial = Mathf.Lerp(TreinoAtual.ganhoRendimento, 0, (float)TreinoAtual.contagemDeDias/(float)TreinoAtual.duracaoDias);
					Rendimento += TreinoAtual.ganhoParcial;
					if(TreinoAtual.contagemDeDias < 1)
						TreinoAtual = null;
				}
				else {
					// Without training, productivity wears down each day by the base loss times
					// the region's wear factor.
					Rendimento -= _controller.Regras.PerdaRendPadrao * _rc.RegioesData[RegiaoId].DesgateFuncionarios;
					_diasSemPedirAumento++;
					// A raise request needs more than PeriodoMaxSemAumento days without one and at
					// least 0.12 of training credit, which the request spends.
					if(_diasSemPedirAumento > _controller.Regras.PeriodoMaxSemAumento && _retornoTreinamentoAcumulado >= 0.12f) {
						PediuAumento = true;
						_diasSemPedirAumento = 0;
						_retornoTreinamentoAcumulado -= 0.12f;						
					}
				}
				break;
			case EnumStatus.EmTreinamento:
				TreinoAtual.contagemDeDias++;
				// TreinoAtual stays set after training ends, so the Trabalhando branch can phase
				// in the gain.
				if(TreinoAtual.contagemDeDias == TreinoAtual.duracaoDias) {
					TreinoAtual.concluido = true;
					Status = EnumStatus.Trabalhando;
					Rendimento += TreinoAtual.rendimentoPosTreino;
				}
				break;
			case EnumStatus.Demitido:
				DiasParaDemissao--;
				// Productivity follows the controller's dismissal curve by the days left.
				Rendimento = _controller.RendimentoEmDemissao(DiasParaDemissao);
				break;
		}
	}
}
