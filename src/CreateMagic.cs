/*
 * Spawns enemy and boss projectiles. MagicCreate maps a spell number from 1 to 14 to a prefab and
 * places it at the FirePoint or FloorPoint child, at this object, or relative to the Player-tagged
 * object. For aimed spells it sets the spawned object's scale and direction from the sign of
 * shooter's x scale. A spell is skipped when its prefab, a needed point or shooter is null, and
 * any other number does nothing. ThrowMagic and ThrowStoping hold the _isMagic and _isStoping
 * flags for 2 and 3 seconds, and those flags gate some spells.
 */
using System.Collections;
using UnityEngine;

public class CreateMagic : MonoBehaviour {
    public GameObject thunder, fireBall, spikes, arrow, vampireFire, throwFlame, fireBoss, 
    thunderBoss, lavaRising, acid, fireDragon, stoneMedusa, giantAttack, shooter;
    /// <summary>
    /// Looked up by child name in Awake; each stays null when its child is missing, and that
    /// disables the spells that check it.
    /// </summary>
    Transform _firePoint, _groundPoint;
    /// <summary>
    /// Cooldown flags that are set and cleared only by ThrowMagic and ThrowStoping.
    /// </summary>
    bool _isMagic, _isStoping;
    [SerializeField]
    float _angle;
    void Awake() {
        _firePoint = transform.Find("FirePoint");
        _groundPoint = transform.Find("FloorPoint");
    }

    /// <summary>
    /// Facing follows the sign of shooter's x scale: below zero counts as left, and zero counts as
    /// right in every case except 14.
    /// </summary>
    public void MagicCreate(int spell) {

        // Each case returns right after spawning, or breaks when its null or cooldown check fails;
        // Spike Hell and Spike reach break either way, with the same result.
        switch (spell) {

            //Thunder
            case 1:
                // Only this spell, Fire Ball Stoping, Vampire Fire and Throw Flame check a
                // cooldown. Here the cooldown starts before the spawn, so a second call within 2
                // seconds is skipped.
                if(thunder != null && _firePoint != null && shooter != null && _isMagic == false) {
                    FireEnemy fireThunder;
                    StartCoroutine(ThrowMagic());
                    // Lands at the player's x but at this object's height plus 0.15, so the
                    // thunder follows the player only horizontally; the FireEnemy reference is not
                    // used afterwards.
                    fireThunder = Instantiate(thunder, new Vector2(GameObject.FindGameObjectWithTag("Player").transform.position.x, 
                        transform.position.y + 0.15f), Quaternion.identity).GetComponent<FireEnemy>();
                        return;
                }
                break;

            //Fire Ball Stoping
            case 2:
                // Uses its own 3-second flag, so it can fire while the 2-second _isMagic cooldown
                // is running.
                if(fireBall != null && _firePoint != null && shooter != null && _isStoping == false) {
                    StartCoroutine(ThrowStoping());
                    
                    if(shooter.transform.localScale.x < 0f) {
                        FireEnemy left;
                        
                        // Example: with the fire point at (4, 1) and the shooter facing left, the
                        // ball appears at (3.85, 1.05), moving left with an x scale of -1.
                        left = Instantiate(fireBall, new Vector2(_firePoint.position.x - 0.15f, 
                        _firePoint.position.y + 0.05f), Quaternion.identity).GetComponent<FireEnemy>();
                    
                        // The scale is set through the Rigidbody2D's transform, which is the
                        // spawned object's own Transform.
                        left.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1f, 1, 1);
                        left.direction = Vector2.left;
                        return;
                    }
                    
                    FireEnemy right;
                    
                    right = Instantiate(fireBall, new Vector2(_firePoint.position.x + 0.15f, 
                        _firePoint.position.y + 0.05f), Quaternion.identity).GetComponent<FireEnemy>();
                    
                    right.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1f, 1, 1);
                    right.direction = Vector2.right;
                    return;
                }
                break;

            //Spike Hell
            case 3:
                // No cooldown: every call spawns two spikes at the same spot, 0.25 above the floor
                // point.
                if(spikes != null && _groundPoint != null && shooter != null) {

                    FireEnemy spikeLeft;

                    spikeLeft = Instantiate(spikes, new Vector2(_groundPoint.position.x, 
                        _groundPoint.position.y + 0.25f), Quaternion.identity).GetComponent<FireEnemy>();

                    // Here the flipped spike moves right and the unflipped one moves left, the
                    // reverse of the aimed spells.
                    spikeLeft.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1f, 1f, 1);
                    spikeLeft.direction = Vector2.right;

                    FireEnemy spikeRight;

                    spikeRight = Instantiate(spikes, new Vector2(_groundPoint.position.x, 
                        _groundPoint.position.y + 0.25f), Quaternion.identity).GetComponent<FireEnemy>();

                    spikeRight.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1f, 1, 1);
                    spikeRight.direction = Vector2.left;
                }
                break;

            //Arrow
            case 4:
                if(arrow != null && _firePoint != null && shooter != null) {
                    // Starts the 2-second cooldown, but this case's own check ignores _isMagic, so
                    // arrows keep firing during it.
                    StartCoroutine(ThrowMagic());

                    ArrowEnemie _arrow;

                    // The offset is 0.15 to the left for both facings, while Fire Ball Stoping and
                    // Fire Boss shift toward the facing side.
                    _arrow = Instantiate(arrow, new Vector2(_firePoint.position.x - 0.15f, 
                        _firePoint.position.y), Quaternion.identity).GetComponent<ArrowEnemie>();

                    if(shooter.transform.localScale.x < 0f) {
                        _arrow.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1f, 1, 1);
                        _arrow.direction = Vector2.left;
                        return;
                    }

                    _arrow.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1f, 1, 1);
                    _arrow.direction = Vector2.right;
                    return;

                }
                break;

            //Vampire Fire
            case 5:
                // Checks _isMagic but does not start ThrowMagic, so it only waits on cooldowns
                // started by other spells.
                if(vampireFire != null && _firePoint != null && shooter != null && _isMagic == false) {

                    VampireFire vampire;

                    vampire = Instantiate(vampireFire, new Vector2(_firePoint.position.x - 0.15f, 
                        _firePoint.position.y), Quaternion.identity).GetComponent<VampireFire>();

                    if(shooter.transform.localScale.x < 0f) {
                        vampire.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1f, 1, 1);
                        vampire.direction = Vector2.left;
                        return;
                    }

                    vampire.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1f, 1, 1);
                    vampire.direction = Vector2.right;
                    return;
                }
                break;

            //Throw Flame
            case 6:
                // Both checks and starts the 2-second cooldown, as Thunder does.
                if(throwFlame != null && _firePoint != null && shooter != null && _isMagic == false) {
                    StartCoroutine(ThrowMagic());

                    FireEnemy flame;

                    flame = Instantiate(throwFlame, new Vector2(_firePoint.position.x - 0.15f, 
                        _firePoint.position.y), Quaternion.identity).GetComponent<FireEnemy>();

                    if(shooter.transform.localScale.x < 0f) {
                        flame.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1f, 1, 1);
                        flame.direction = Vector2.left;
                        return;
                    }

                    flame.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1f, 1, 1);
                    flame.direction = Vector2.right;
                    return;
                }
                break;

            //Fire Boss
            case 7:
                // Same placement as Fire Ball Stoping, but with no cooldown.
                if(fireBoss != null && _firePoint != null && shooter != null) {

                    if(shooter.transform.localScale.x < 0f) {
                        FireEnemy bossLeft;

                        bossLeft = Instantiate(fireBoss, new Vector2(_firePoint.position.x - 0.15f, 
                            _firePoint.position.y + 0.05f), Quaternion.identity).GetComponent<FireEnemy>();

                        bossLeft.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1f, 1, 1);
                        bossLeft.direction = Vector2.left;
                        return;
                    }

                    FireEnemy bossRight;

                    bossRight = Instantiate(fireBoss, new Vector2(_firePoint.position.x + 0.15f, 
                        _firePoint.position.y + 0.05f), Quaternion.identity).GetComponent<FireEnemy>();

                    bossRight.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1f, 1, 1);
                    bossRight.direction = Vector2.right;
                    return;
                }
                break;

            //Thunder Boss
            case 8:
                if(thunderBoss != null && _firePoint != null && shooter != null) {
                    // Spawns 0.8 above the first object found with the Player tag; the result of
                    // GetComponent is discarded.
                    Instantiate(thunderBoss, new Vector2(GameObject.FindGameObjectWithTag("Player").transform.position.x, 
                        GameObject.FindGameObjectWithTag("Player").transform.position.y + 0.8f), Quaternion.identity).GetComponent<FireEnemy>();
                    return;
                }
                break;

            //Lava Rising
            case 9:
                if(lavaRising != null && _firePoint != null && shooter != null) {
                    // The y of -4 is a fixed world height, so only the x follows the player.
                    Instantiate(lavaRising, new Vector2(GameObject.FindGameObjectWithTag("Player").transform.position.x, 
                        -4f), Quaternion.identity).GetComponent<LavaRising>();
                    return;
                }
                break;

            //Acid
            case 10:
                if(acid != null && _firePoint != null && shooter != null) {

                    if(shooter.transform.localScale.x < 0f) {
                        FireEnemy acidLeft;

                        // Rotated -90 degrees about z when facing left and +90 when facing right,
                        // in addition to the scale flip.
                        acidLeft = Instantiate(acid, new Vector2(_firePoint.position.x - 0.15f, 
                            _firePoint.position.y + 0.05f), Quaternion.Euler(0f, 0f, -90f)).GetComponent<FireEnemy>();

                        acidLeft.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1f, 1, 1);
                        acidLeft.direction = Vector2.left;
                        return;
                    }

                    FireEnemy acidRight;

                    acidRight = Instantiate(acid, new Vector2(_firePoint.position.x + 0.15f, 
                        _firePoint.position.y + 0.05f), Quaternion.Euler(0f, 0f, 90f)).GetComponent<FireEnemy>();

                    acidRight.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1f, 1, 1);
                    acidRight.direction = Vector2.right;
                    return;
                }
                break;

            //Fire Dragon
            case 11:
                if(fireDragon != null && _firePoint != null && shooter != null) {

                    if(shooter.transform.localScale.x < 0f) {
                        FireEnemy dragonLeft;

                        dragonLeft = Instantiate(fireDragon, new Vector2(_firePoint.position.x - 0.15f, 
                            _firePoint.position.y + 0.05f), Quaternion.identity).GetComponent<FireEnemy>();

                        dragonLeft.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1f, 1, 1);
                        // The direction is diagonal and downward: (-1, -1) on the left and (1, -1)
                        // on the right.
                        dragonLeft.direction = new Vector2(-1f, -1f);
                        return;
                    }

                    FireEnemy dragonRight;

                    dragonRight = Instantiate(fireDragon, new Vector2(_firePoint.position.x + 0.15f, 
                        _firePoint.position.y + 0.05f), Quaternion.identity).GetComponent<FireEnemy>();

                    dragonRight.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1f, 1, 1);
                    dragonRight.direction = new Vector2(1f, -1f);
                    return;
                }
                break;

            //Stone Medusa
            case 12:
                if(stoneMedusa != null && _firePoint != null && shooter != null) {
                    Instantiate(stoneMedusa, new Vector2(GameObject.FindGameObjectWithTag("Player").transform.position.x, 
                        GameObject.FindGameObjectWithTag("Player").transform.position.y + 1.5f), Quaternion.identity).GetComponent<FireEnemy>();
                    return;
                }
                break;

            //Giant Attack
            case 13:
                if(giantAttack != null && _firePoint != null && shooter != null) {

                    if(shooter.transform.localScale.x < 0f) {
                        FireEnemy giantLeft;

                        // With _angle 30, the left shot is rotated -30 degrees and flies toward
                        // (-1, 1), and the right one is rotated +30 and flies toward (1, 1).
                        giantLeft = Instantiate(giantAttack, new Vector2(_firePoint.position.x, 
                            _firePoint.position.y), Quaternion.Euler(0f, 0f, -_angle)).GetComponent<FireEnemy>();

                        giantLeft.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1f, 1, 1);
                        giantLeft.direction = new Vector2(-1f, 1f);
                        return;
                    }

                    FireEnemy giantRight;

                    giantRight = Instantiate(giantAttack, new Vector2(_firePoint.position.x, 
                        _firePoint.position.y), Quaternion.Euler(0f, 0f, _angle)).GetComponent<FireEnemy>();

                    giantRight.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1f, 1, 1);
                    giantRight.direction = new Vector2(1f, 1f);
                    return;
                }
                break;

            //Spike
            case 14:
                // Checks the floor point and the fire point it spawns at.
                if(spikes != null && _groundPoint != null && _firePoint != null && shooter != null) {

                    FireEnemy spike;

                    spike = Instantiate(spikes, new Vector2(_firePoint.position.x, 
                        _firePoint.position.y), Quaternion.identity).GetComponent<FireEnemy>();

                    // A shooter facing left sends the spike right, and one facing right sends it
                    // left. With an x scale of exactly 0, neither branch runs and the spike keeps
                    // the scale and direction it was spawned with.
                    if(shooter.transform.localScale.x < 0f) {
                        spike.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(-1f, 1, 1);
                        spike.direction = Vector2.right;
                    }

                    if(shooter.transform.localScale.x > 0f) {
                        spike.GetComponent<Rigidbody2D>().transform.localScale = new Vector3(1f, 1, 1);
                        spike.direction = Vector2.left;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Each running copy clears _isMagic when its own 2 seconds end, so overlapping starts, such as
    /// from Arrow, end the block at the earliest expiry.
    /// </summary>
    IEnumerator ThrowMagic() {
        _isMagic = true;
        yield return new WaitForSeconds(2f);
        _isMagic = false;
    }

    /// <summary>
    /// Only Fire Ball Stoping starts this one.
    /// </summary>
    IEnumerator ThrowStoping() {
        _isStoping = true;
        yield return new WaitForSeconds(3f);
        _isStoping = false;
    }
}
