using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gráfico em forma de relógio: mostra uma fração de 0 a 1 no fillAmount da Image do próprio objeto.
/// </summary>
[RequireComponent(typeof(Image))]
public class HudClockGraph : MonoBehaviour
{
    public float DuracaoLerp = 0.5f;

    private Image _imagem;
    private float _inicio, _alvo, _atraso, _tempo;

    private Image Imagem
    {
        get
        {
            if (_imagem == null)
                _imagem = GetComponent<Image>();
            return _imagem;
        }
    }

    /// <summary>
    /// Mostra o valor na hora, sem animação.
    /// </summary>
    public void SetAngle(float valor)
    {
        _alvo = Mathf.Clamp(valor, 0, 1);
        _tempo = DuracaoLerp;
        Imagem.fillAmount = _alvo;
    }

    /// <summary>
    /// Leva o gráfico do valor atual ao novo valor em DuracaoLerp segundos, depois de esperar o atraso.
    /// </summary>
    public void LerpGraph(float valor, float atraso)
    {
        _inicio = Imagem.fillAmount;
        _alvo = Mathf.Clamp(valor, 0, 1);
        _atraso = atraso;
        _tempo = 0;
    }

    private void Update()
    {
        if (_tempo >= DuracaoLerp)
            return;
        if (_atraso > 0)
        {
            _atraso -= Time.deltaTime;
            return;
        }
        _tempo += Time.deltaTime;
        Imagem.fillAmount = Mathf.Lerp(_inicio, _alvo, _tempo / DuracaoLerp);
    }
}
