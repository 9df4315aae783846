/*
 * Item types with explicit values; 0 is INDEFINIDO and 1 to 4 name items.
 */
using UnityEngine;

public enum TipoItem {
	INDEFINIDO = 0,
	CONGELAR = 1,
	ACELERAR = 2,
	INC_TEMPO = 3,
	REVIVE = 4
}
