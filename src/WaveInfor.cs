/*
 * One arena wave: its kind, whether it is a boss wave, and its enemies.
 */
using System.Collections.Generic;

[System.Serializable]
public class WaveInfor
{
    public WaveType Type;
    public bool IsBossWave;
    public List<EnemyInfor> Enemies;
}
