/*
 * Achievement kinds with explicit values; 0 is INDEFINIDO.
 */
using UnityEngine;


public enum TipoConquista {
	INDEFINIDO = 0,
	ESTRELAS = 1,
	NOTURNO = 2
}
