/*
 * Shared static power-up values; the shield, magnet and doubler ones serve as timer seconds.
 */
using UnityEngine;

public class GameProps  {
    public static int m_CurrentChestPower = 0;
    public static int m_CurrentMagnetPower = 0;
    public static int m_CurrentShieldPower = 0;
    public static int m_CurrentCoinDoublerPower = 0;
   
}
