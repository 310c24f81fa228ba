/*
 * Holds the vampire's attack damage, knockback and range settings and caches its Animator in
 * Awake; no method in this class reads them.
 */
using UnityEngine;

public class VampireAttack : MonoBehaviour
{
    [Header("Vampire's attack damage")]
    public float attackDamage;
    public float knockBack;
    public float attackRange;

    private Animator _animator;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }
}
