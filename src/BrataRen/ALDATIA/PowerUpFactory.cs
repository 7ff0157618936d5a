using System;
using UnityEngine;
using Newtonsoft.Json;

namespace BrataRen.Bounzy
{
    [CreateAssetMenu]
    public class PowerUpFactory : ScriptableObject
    {
        [SerializeField]
        private PowerUpData[] PowerUp;
        private static PowerUpFactory instance;

        private PowerUpFactory() { }

        /// <summary>
        /// Loaded lazily from Resources as "PowerUpFactory".
        /// </summary>
        public static PowerUpFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Resources.Load<PowerUpFactory>("PowerUpFactory");
                }

                return instance;
            }
        }

        public PowerUpData[] GetSpellVisuals()
        {
            return PowerUp;
        }

        /// <summary>
        /// Indexes by spell number with no bounds check. GetMaxPowerUpSize gives the valid count.
        /// </summary>
        public Sprite GetPowerUpVisual(int spellNumber)
        {
            return PowerUp[spellNumber].visual;
        }

        public string GetPowerUpId(int spellNumber)
        {
            return PowerUp[spellNumber].id;
        }

        public int GetPowerUpPrice(int spellNumber)
        {
            return PowerUp[spellNumber].Price;
        }

        public int GetPowerUpUnlockStage(int spellNumber)
        {
            return PowerUp[spellNumber].unlockStage;
        }

        public int GetMaxPowerUpSize()
        {
            return PowerUp.Length;
        }
    }


    [Serializable]
    public class PowerUpData
    {
        public string id;
        public Sprite visual;
        public int Price;
        public int unlockStage;
        
    }
}
