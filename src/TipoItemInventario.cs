/*
 * Inventory item types with explicit values; 0 is INDEFINIDO, then MOEDAS and REVIVES.
 */
using UnityEngine;

public enum TipoItemInventario
{
    INDEFINIDO = 0,
    MOEDAS = 1,
    REVIVES = 2
}
