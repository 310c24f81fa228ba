/*
 * Floating damage numbers. Create spawns the popUpDamage prefab held by GameAssets, and SetUp
 * styles the text by selector and by the critical flag. Each frame the text drifts up at a slowly
 * falling speed, grows for its first 0.25 s and shrinks for the next 0.25 s, then fades out and
 * destroys itself. A static counter shared by all popups gives each new one a higher sorting
 * order, so later numbers draw on top.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

// Class
public class DamagePopUp : MonoBehaviour {
    #region Variables
    // Integers variables (hidden)
    private static int _sortingOrder;
    private const float _maxTimeDisappear = 0.5f;
    private float _timeDisappear;
    #endregion

    #region Vector
    // Direction 
    private Vector3 _direction;
    #endregion

    #region Components
    // Mesh text pro
    private TextMeshPro _textMesh;
    // Color
    private Color _textColor;
    #endregion

    #region Public metods
    // Public static metod
    public static DamagePopUp Create(Vector2 position, float amountDamage, int selector, bool enemy) {
        DamagePopUp damagePopup = Instantiate(GameAssets.I.popUpDamage, position, Quaternion.identity).GetComponent<DamagePopUp>();
        // Create's enemy argument arrives in SetUp as isCritical, which selects the larger font.
        damagePopup.SetUp(amountDamage, selector, enemy);

        return damagePopup;
    }
    #endregion

    #region UnityMetods
    // Awale
    private void Awake() {
        _textMesh = transform.GetComponent<TextMeshPro>();
    }
    #endregion

    #region PublicMetods
    public void SetUp(float damageAmount, int selector, bool isCritical) {
        // Version text Mesh Pro
        _textMesh.SetText(damageAmount.ToString());

        // Selectors 1, 2 and 5 use a larger font when isCritical is true, and 3 and 4 always use
        // size 1. Any other value keeps the prefab's colour and font size.
        if(selector == 1) {
            // Critical
            _textMesh.color = new Color(0.91f, 0.75f, 0.082f, 0.9f);
            if(!isCritical) {
                _textMesh.fontSize = 1f;
            } else {
                _textMesh.fontSize = 1.5f;
            }
        }

        if(selector == 2) {
            _textMesh.color = new Color(0.082f, 0.95f, 0.058f, 0.9f);
            if(!isCritical) {
                _textMesh.fontSize = 0.8f;
            } else {
                _textMesh.fontSize = 1.2f;
            }
        }

        if(selector == 3) {
            _textMesh.color = new Color(0.91f, 0.27f, 0.91f, 0.9f);
            _textMesh.fontSize = 1f;
        }

        if(selector == 4) {
            _textMesh.color = new Color(0f, 0.6f, 0.81f, 0.9f);
            _textMesh.fontSize = 1f;
        }

        if(selector == 5) {
            _textMesh.color = new Color(0.95f, 0.082f, 0.059f, 0.78f);
            if(!isCritical) {
                _textMesh.fontSize = 1f;
            } else {
                _textMesh.fontSize = 1.5f;
            }
        }

        _textColor = _textMesh.color;

        _timeDisappear = _maxTimeDisappear;
        // The counter is only ever incremented, so each popup draws above every popup made before
        // it.
        _sortingOrder++;
        _textMesh.sortingOrder = _sortingOrder;

        _direction = new Vector3(0, 1) * 0.8f;
    }

    // Update is called once per frame
    private void Update() {
        // Movement logic
        transform.position += _direction * Time.deltaTime;
        // Speed falls by 10% of itself per second: starting at 0.8, it is about 0.76 after half a
        // second.
        _direction -= _direction * 0.1f * Time.deltaTime;

        // _timeDisappear starts at 0.5, so the scale grows by 1 per second while the timer is
        // above 0.25 and shrinks at the same rate afterwards, ending near where it began.
        if(_timeDisappear > _maxTimeDisappear / 2) {
            // Scale logic
            float increaseScaleAmount = 1f;
            transform.localScale += Vector3.one * increaseScaleAmount * Time.deltaTime;
        } else {
            float increaseScaleAmount = 1f;
            transform.localScale-= Vector3.one * increaseScaleAmount * Time.deltaTime; 
        }

        // Alpha
        _timeDisappear -= Time.deltaTime;
        if(_timeDisappear <= 0) {
            // Fade pop up
            float disappearSpeed = 10f;
            // At 10 alpha per second, an alpha of 0.9 fades out in about 0.09 s.
            _textColor.a -= disappearSpeed * Time.deltaTime;
            _textMesh.color = _textColor;

            if(_textColor.a <= 0) {
                // Destroy pop up damage
                Destroy(gameObject);
            }
        }
    }
    #endregion
}
