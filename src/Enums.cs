/// <summary>
/// Groups the clothing categories, white and colored, under an abstract holder that cannot be
/// instantiated.
/// </summary>
public abstract class Enums
{
    public enum WearTypes
    {
        White,
        Colored,
    }
}
