/*
 * Lists the two actions after game over, with fixed values 0 and 1.
 */
using UnityEngine;


public enum AcaoPosGameOver {
	JOGAR_DE_NOVO =0,
	VOLTAR_AO_MENU =1,
}
