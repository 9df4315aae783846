/*
 * Shows frames per second from a frame time averaged 10% per frame, rounded up.
 */
using UnityEngine;
using UnityEngine.UI;
public class MostrarFPS : MonoBehaviour {

	private float deltaTime = 0.0f;
	string texto;
	public Text textoLab;

	void Update () {
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		float fps = 1.0f / deltaTime;
		texto = Mathf.Ceil(fps).ToString();
		textoLab.text = texto;
	}
}
