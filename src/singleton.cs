using UnityEngine;

/// <summary>
/// Instance creation is handled by the base class; the private constructor blocks direct
/// construction.
/// </summary>
public sealed class Singleton : DallaVo.SingletonBase<Singleton>
{

    // Private constructor to force the use of the static Instance property.
    Singleton()
    {
    }
}
