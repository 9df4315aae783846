/*
 * Moves its object smoothly toward a target position and stores a direction. SetPosicaoDestino
 * starts the motion, and LateUpdate eases toward the target each frame, then snaps onto it once
 * within 0.1 units.
 */
using UnityEngine;

public class Slot : MonoBehaviour
{
    public float velocidade = 20;

    private Direcao direcao;
	public void SetDirecao(Direcao dir){
        direcao = dir;
    }
	public Direcao GetDirecao(){
        return direcao;
    }

    private Vector3 posicaoDestino;
	public void SetPosicaoDestino (Vector3 pos){
        posicaoDestino = pos;
        movimentar = true;
    }
    public Vector3 GetPosicaoDestino(){
        return posicaoDestino;
    }

    bool movimentar;

	void LateUpdate(){
		if(movimentar){
			// Each frame covers a fixed share of the remaining distance; at 0.016 s and velocidade
			// 20 that is 0.32, so the movement slows down near the target.
			transform.position = Vector3.Lerp(transform.position, posicaoDestino, Time.deltaTime * velocidade);
			if (Vector3.Distance(transform.position, posicaoDestino) < 0.1f){
                movimentar = false;
                transform.position = posicaoDestino;
            }
        }
    }
}
