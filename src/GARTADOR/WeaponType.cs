namespace GARTADOR
{
    /// <summary>
    /// A player's guns, in the order of PlayerController.Projectiles.
    /// </summary>
    public enum WeaponType
    {
        M1,
        M2
    }
}
