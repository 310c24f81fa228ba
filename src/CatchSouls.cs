/*
 * Tracks the souls the player carries plus two running totals, and writes all three to text fields
 * every frame. _soulCatch is the working count, and each method that changes it copies it into
 * _souls, which the UI, the recovery messages and TotalSouls read. The three static counters are
 * shared by every instance, and Start resets only _souls, so totalSouls and collectedSouls carry
 * over between scene loads.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class CatchSouls : MonoBehaviour
{
    public TextMeshProUGUI soulTotalText, soulPlusText, totalSoulsTxt;
    public TextMeshProUGUI itemMenuSoulsTxt;
    public GameObject soulSign, soulPlus, souls, catchHistory;
    public int _soulsLose, _soulCatch;
    private Vector2 _soulPoint;
    private static int _souls, totalSouls, collectedSouls;
    private bool _catching, _firstCatch;

    void Start()
    {
        _soulCatch = 0;
        _soulsLose = 0;
        _souls = 0;
    }
    void Update()
    {
        soulTotalText.text = (_souls).ToString();
        totalSoulsTxt.text = (totalSouls).ToString();
        itemMenuSoulsTxt.text = (collectedSouls).ToString();
        if (_souls > 0)
        {
            gameObject.SendMessageUpwards("CanRecoverSouls", _souls);
        }
        else if (_souls <= 0)
        {
            gameObject.SendMessageUpwards("DontRecoverSouls", _souls);
            _souls = 0;
        }
        // Negative counts are cleared on the next frame; e.g. 5 souls followed by TakeSouls(8)
        // gives -3, which sends DontRecoverSouls and then resets both counts to 0.
        if (_soulCatch <= 0)
        {
            _soulCatch = 0;
        }
    }
    public void AddSouls(int amount)
    {
        // The dialogue fires only on this instance's first catch.
        if (_firstCatch == false)
        {
            _firstCatch = true;
            catchHistory.GetComponent<DialogueTrigger>().TriggerDialogue();
        }
        DamagePopUp.Create(gameObject.transform.position, amount, 3, false);
        soulPlusText.text = amount.ToString();
        if (_catching == false)
        {
            _catching = true;
            _soulCatch += amount;
        }
        _souls = _soulCatch;
        _catching = false;
    }
    public void RestSouls()
    {
        // _souls normally equals _soulCatch, so this empties the count, e.g. 12 - 12 = 0.
        _soulCatch -= _souls;
        _souls = _soulCatch;
    }
    public void SoulRelease()
    {
        if (GameObject.FindGameObjectsWithTag("SoulPlayer").Length != 0)
        {
            Destroy(GameObject.FindGameObjectWithTag("SoulPlayer"));
        }
        _soulsLose = _souls;
        _soulCatch -= _souls;
        _souls = _soulCatch;
        // Written to the prefab before Instantiate so the spawned copy starts with the lost
        // amount.
        souls.GetComponent<SoulsPlayer>()._soulsExp = _soulsLose;
        Instantiate(souls, FindObjectOfType<Player>().soulReleasePoint, Quaternion.identity).SetActive(true);
    }
    public void TotalSouls()
    {
        // Adds the carried souls to both totals and leaves the carried count unchanged.
        totalSouls += _souls;
        collectedSouls += _souls;
    }
    public void TakeSouls(int amount)
    {
        _soulCatch -= amount;
        _souls = _soulCatch;
    }
    public void SoulsSaves(int amount)
    {
        _soulCatch = amount;
        _souls = _soulCatch;
    }
    IEnumerator SoulsPlus(GameObject off)
    {
        off.SetActive(true);
        yield return new WaitForSeconds(2);
        off.SetActive(false);
    }
    IEnumerator SoulsSign(GameObject off)
    {
        off.SetActive(true);
        yield return new WaitForSeconds(2);
        off.SetActive(false);
    }
    IEnumerator History(GameObject off)
    {
        off.SetActive(true);
        yield return new WaitForSeconds(5);
        off.SetActive(false);
    }
}
