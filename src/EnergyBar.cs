/*
 * Keeps a stamina value between 0 and totalEnergy, adds energyRecovery to it each frame and draws
 * it as the width of a UI bar. Other objects spend or restore it through TakeEnergy and AddEnergy,
 * for example through SendMessageUpwards. Reaching zero blocks attacks and allows them again 1.3
 * seconds later. It also stops refilling until a check one second later finds the animator outside
 * its attack, tackle and guard states.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

public class EnergyBar : MonoBehaviour
{
    public float totalEnergy;
    public float energyRecovery;
    //UI  
    public RectTransform energyUI;
    private float energy;
    private float energySizeX, energySizeY;
    private bool _energyQuite, _tired;
    private SpriteRenderer _renderer;
    private Animator _animator;
    private Player _controller;

    void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        // Full bar size in UI units; the width is scaled by the energy ratio.
        energySizeY = 10;
        energySizeX = 82;
        _animator = GetComponent<Animator>();
        _controller = GetComponent<Player>();
    }

    void Start()
    {
        energy = totalEnergy;
    }
    void Update()
    {
        if (_energyQuite == false)
        {
            energy += energyRecovery;
        }
        else if (_energyQuite == true)
        {
            energy += 0;
        }
        // Clamped before drawing; e.g. energy 50 of 100 gives a bar 41 wide and 10 high.
        if (energy >= totalEnergy)
        {
            energy = totalEnergy;
        }
        else if (energy <= 0)
        {
            // While energy stays at zero with refilling paused, this branch runs every frame,
            // sending DontAttack and starting both coroutines again each time.
            energy = 0;
            gameObject.SendMessageUpwards("DontAttack");
            VeryTired();
            EnergyQuite();
        }
        //UI 
        energyUI.sizeDelta = new Vector2(energy / totalEnergy * energySizeX, energySizeY);

    }
    public void TakeEnergy(float amount)
    {
        if (gameObject.activeSelf == true)
        {
            energy -= amount;
            if (energy <= 0)
            {
                energy = 0;
            }
        }
        else
        {
            // On an inactive object this refills energy instead of spending it.
            energy = totalEnergy;
        }
    }
    public void AddEnergy(float amount)
    {
        if (gameObject.activeSelf == true)
        {
            energy += amount;
            if (energy >= totalEnergy)
            {
                energy = totalEnergy;
            }
        }
        else
        {
            energy = totalEnergy;
        }
    }
    public void EnergyQuite()
    {
        _energyQuite = true;
        StartCoroutine("CanEnergyRecover");
    }
    public void VeryTired()
    {
        StartCoroutine("RecoveringEnergy");
    }
    IEnumerator CanEnergyRecover()
    {
        yield return new WaitForSeconds(1f);
        // This is the only place that lets refilling resume; if an attack-type state is still
        // playing, the pause remains until EnergyQuite runs again.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("Attack") || _animator.GetCurrentAnimatorStateInfo(0).IsTag("AttackStrong") || _animator.GetCurrentAnimatorStateInfo(0).IsTag("Tackle") || _animator.GetCurrentAnimatorStateInfo(0).IsTag("OnGuard"))
        {
            _energyQuite = true;
        }
        else
        {
            _energyQuite = false;
        }
    }
    IEnumerator RecoveringEnergy()
    {
        yield return new WaitForSeconds(1.3f);
        gameObject.SendMessageUpwards("CanAttack");
    }
}
