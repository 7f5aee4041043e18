/*
 * Tracks the tank's engine power as its health, lowers it on Damage, reports the player dead once
 * at zero, and fires the gun on F.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TankController : MonoBehaviour
{
    [System.Serializable]
    public class Engine
    {
        public float currentPower;
        public Image powerBar;
        public bool isDestory;
        public float power = 100;
    }

    public Engine engine;
    [HideInInspector]
    public RTC_TankGunController gunController;
    public void Damage(float dmg)
    {
        if (!engine.isDestory)
        {
            engine.currentPower -= dmg;
        }
        // The isDestory flag makes PlayerDead fire only on the first hit reaching zero or below,
        // clamping power to zero.
        if (engine.currentPower <= 0 && !engine.isDestory)
        {
            engine.currentPower = 0;
            engine.isDestory = true;

            KS_GameController.Instance.ref_GamePlayController.PlayerDead();
        }
        // The bar shows the fraction left, e.g. 40 of 100 fills 0.4.
        float percent = engine.currentPower / engine.power;
        if (engine.powerBar)
        {
            engine.powerBar.fillAmount = percent;
        }
    }
    void Awake()
    {
    }
    void Start()
    {
        // Without an RTC_TankGunController on this object, TankFire does nothing.
        gunController = this.gameObject.GetComponent<RTC_TankGunController>();
        
        engine.currentPower = engine.power;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F)) {
            TankFire();
        }
    }

    public void TankFire() {
        if (gunController) {
            gunController.Fire();
        }
    }
}
