using System;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Serializable]
    public class UnitVisual
    {
        public Sprite visual;
        public Color color;
    }

    // A unit's look by power level (the forge tier), one entry per level; levels past the last
    // entry share it.
    [CreateAssetMenu]
    public class UnitVisualFactory : ScriptableObject
    {
        [SerializeField] private UnitVisual[] unitVisuals;

        private static UnitVisualFactory instance;

        public static UnitVisualFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Resources.Load<UnitVisualFactory>("UnitVisualFactory");
                }

                return instance;
            }
        }

        public UnitVisual GetUnitVisual(int powerLevel)
        {
            return unitVisuals[Mathf.Min(powerLevel, unitVisuals.Length - 1)];
        }

        public Color GetUnitColor(int powerLevel)
        {
            return GetUnitVisual(powerLevel).color;
        }
    }
}
