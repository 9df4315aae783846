/*
 * Reasons a round ends: FIM_DO_TEMPO or LADO_ERRADO.
 */
using UnityEngine;

public enum MotivoGameOver {
    FIM_DO_TEMPO,
    LADO_ERRADO,
}
