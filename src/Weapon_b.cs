using UnityEngine;

/// <summary>
/// The turret's child weapon. Shoot fires one Bullet_g from firePoint toward the side the turret
/// faces; speed and damage come from the bullet prefab.
/// </summary>
public class Weapon_b : MonoBehaviour
{
    public GameObject bulletPrefab;
    public Transform firePoint;

    public void Shoot()
    {
        Bullet_g bullet = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity).GetComponent<Bullet_g>();
        // The turret faces right while its x scale is positive, as BasicEnemy reads it.
        bullet.direction = GetComponentInParent<BasicEnemy>().transform.localScale.x < 0 ? Vector2.left : Vector2.right;
    }
}
