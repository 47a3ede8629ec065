// Stand-in for the third-person character kit (player controller, camera, weapons, hero movement). It holds the
// state that the kit would set from the touch controls; the host's input sets it instead.
using UnityEngine;

public class TPSA_PlayerController : MonoBehaviour
{
    public bool CanControll = true, IsAttacking, IsShooting, IsDead, IsCrouched;
}

public class TPSA_PlayerCamera : MonoBehaviour
{
    public bool CanControll = true;
    public float yAimMinLimit = -40;
}

public class TPSA_WeaponController : MonoBehaviour
{
    public int CurrentWeaponIndex;
    public void SelectWeaponByIndex(int index)
    {
        CurrentWeaponIndex = index;
        print("Weapon selected: " + index);
    }
}

public class HeroCtrl : MonoBehaviour
{
    public float moveSpeed = 2.5f;
}
