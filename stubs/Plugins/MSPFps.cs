// Stand-in for the FPS player kit's player: its health, its weapon's clips and the HUD refresh.
// It neither moves nor shoots; the host does that for the player.
using System;
using UnityEngine;

public class MSPFps : MonoBehaviour
{
    public enum GUIComponent { Health, Clip }

    public class Weapon
    {
        public float NbClip;
        public int MaxNbrClip;
        public int bulletleft;
        public int bulletperClip;
    }

    public int Health = 100;
    public float MaxHealth = 100;
    public Weapon CurrentWeapon = new Weapon();

    // Health does not fall while it is at 1 or below.
    public void Hit(int power)
    {
        if (Health > 1) Health -= power;
    }

    public void AttackFromSpider()
    {
        Console.WriteLine("player: a spider attacks");
    }

    public void UpdateGUI(GUIComponent component)
    {
        if (component == GUIComponent.Health) Console.WriteLine("HUD: health " + Health);
        else Console.WriteLine("HUD: clips " + CurrentWeapon.NbClip + ", bullets " + CurrentWeapon.bulletleft);
    }
}
