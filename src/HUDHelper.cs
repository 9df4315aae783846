/*
 * Base HUD behaviour: a screen-covering fade opened on Start and closable by FechamentoFade, a
 * coin label, and a count-up animation for coins added. Both fades change fillAmount by 2 per
 * second, taking about half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HUDHelper : MonoBehaviour
{
    public CanvasScaler canvasScaler;
    public Text moedas;
    public Image fade;
    protected bool estaAnimandoMoedas;
    protected int moedasAnim;

    protected virtual void Start()
    {
        if(fade)
        {
            fade.fillAmount = 1;
            StartCoroutine(FadeAbertura());
        }
    }

    /// <summary>
    /// When the image is fully clear it is deactivated so it stops covering the screen.
    /// </summary>
    private IEnumerator FadeAbertura()
    {

        while(fade.fillAmount > 0)
        {
            fade.fillAmount -= Time.deltaTime * 2;
            yield return new WaitForEndOfFrame();
        }

        fade.gameObject.SetActive(false);

    }

    protected IEnumerator FechamentoFade()
    {
        fade.gameObject.SetActive(true);
        while(fade.fillAmount < 1)
        {
            fade.fillAmount += Time.deltaTime * 2;
            yield return new WaitForEndOfFrame();
        }
    }

    public void AtualizarMoedas(string texto)
    {
        if(moedas)
        moedas.text = texto;
    }

    public void AnimarAdicaoDeMoedas(int moedasAtuais, int moedasRecebidas)
    {
        // Stays true until the count-up finishes.
        estaAnimandoMoedas = true;
        StartCoroutine(AnimarIncrementoDeMoedas(moedasAtuais, moedasRecebidas));
    }

    private IEnumerator AnimarIncrementoDeMoedas(int moedasAtuais, int moedasRecebidas)
    {
        int moedasFinal = moedasAtuais + moedasRecebidas;
        // The label climbs in about ten steps of 0.1 s: 25 coins gives a step of 2 over 13 steps,
        // briefly overshooting by 1, so the final line sets the exact total.
        int deltaMoedas = Mathf.Max(1, moedasRecebidas / 10);

        UIAudioHelper.SequenciaMoedas();
        while(moedasRecebidas > 0)
        {
            moedasAtuais += deltaMoedas;
            moedasRecebidas -= deltaMoedas;
            moedas.text = moedasAtuais.ToString();
            yield return new WaitForSeconds(0.1f);
        }

        moedas.text = moedasFinal.ToString(); 
        estaAnimandoMoedas = false;
    }
}
