/*
 * Four directions; the gate code shown reacts to ESQUERDA and DIREITA.
 */
using UnityEngine;

public enum Direcao
{
    ESQUERDA,
    DIREITA,
    CIMA,
    BAIXO
}
