/*
 * Serves enemy prefab keys and health-bar styling configured on a ScriptableObject asset in the
 * editor. Instance loads the asset named EnemyVisualFactory from Resources on first access and
 * keeps it in a static field. The getters map enemy type names to fixed positions in the
 * serialized arrays, so the order of those arrays in the asset gives each index its meaning. The
 * styling getters and the melee visual lookup fall back to index 0 for an unrecognized type.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

namespace BrataRen.Bounzy
{
    [CreateAssetMenu]
    public class EnemyVisualFactory : ScriptableObject
    {
        [SerializeField]
        private EnemyVisualData[] enemyVisuals;
        [SerializeField] private Color[] healthBarColors;
        [SerializeField] private Material[] textMeshMaterials;
        [SerializeField] private Color[] healthBarBorderColor;

        [SerializeField] private float[] healthTextSize;


        private static EnemyVisualFactory instance;

        private EnemyVisualFactory() { }

        /// <summary>
        /// If the asset is missing, Resources.Load returns null, so Instance stays null and tries
        /// the load again on every access.
        /// </summary>
        public static EnemyVisualFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Resources.Load<EnemyVisualFactory>("EnemyVisualFactory");
                }

                return instance;
            }
        }

        public EnemyVisualData[] GetEnemyVisuals()
        {
            return enemyVisuals;
        }

        public EnemyVisualData GetEnemyVisual( int index )
        {
            return enemyVisuals[index];
        }

        /// <summary>
        /// Relies on an ordered list: indices 0 to 3 are standard melee visuals rotated by wave, 4
        /// is strong, 5 to 7 are superstrong, and the last two are ranged standard and any other
        /// ranged type.
        /// </summary>
        public string GetEnemyVisual(int wave, string type, bool ranged)
        {
            if( ranged )
            {
                if( type.Equals("standard") )
                {
                    return enemyVisuals[enemyVisuals.Length - 2].objectKey;
                }
                else
                {
                    return enemyVisuals[enemyVisuals.Length - 1].objectKey;
                }
            }
            else
            {
                if (type.Equals("standard"))
                {
                    // wave % 4 cycles the four entries, so wave 6 uses index 2. A negative wave
                    // gives a negative index and throws.
                    return enemyVisuals[wave % 4].objectKey;
                }
                if (type.Equals("strong"))
                {
                    return enemyVisuals[4].objectKey;
                }
                if (type.Equals("superstrong"))
                {
                    // The int form of Range returns 0, 1 or 2, so wave 6 with rand 2 picks 5 + (8
                    // % 3) = 7.
                    int rand = UnityEngine.Random.Range(0, 3);
                    return enemyVisuals[5+((wave+rand)%3)].objectKey;
                }
            }
            //best efort
            return enemyVisuals[0].objectKey;
        }

        /// <summary>
        /// Type names match case-sensitively, and a null type throws before any fallback is
        /// reached.
        /// </summary>
        public Color GetEnemyHealthBarColor(string type)
        {
            if (type.Equals("standard"))
            {
                return healthBarColors[0];
            }
            if (type.Equals("strong"))
            {
                return healthBarColors[1];
            }
            if (type.Equals("superstrong"))
            {
                return healthBarColors[2];
            }
            return healthBarColors[0];
        }

        public Material GetEnemyHealthBarTextMeshMaterial(string type)
        {
            if (type.Equals("standard"))
            {
                return textMeshMaterials[0];
            }
            if (type.Equals("strong"))
            {
                return textMeshMaterials[1];
            }
            if (type.Equals("superstrong"))
            {
                return textMeshMaterials[2];
            }
            return textMeshMaterials[0];
        }
        public Color GetEnemyHealthBarBorderColor(string type)
        {
            if (type.Equals("standard"))
            {
                return healthBarBorderColor[0];
            }
            if (type.Equals("strong"))
            {
                return healthBarBorderColor[1];
            }
            if (type.Equals("superstrong"))
            {
                return healthBarBorderColor[2];
            }
            return healthBarBorderColor[0];
        }
        public float GetEnemyHealthTextSize(string type)
        {
            if (type.Equals("standard"))
            {
                return healthTextSize[0];
            }
            if (type.Equals("strong"))
            {
                return healthTextSize[1];
            }
            if (type.Equals("superstrong"))
            {
                return healthTextSize[0];
            }
            return healthTextSize[0];
        }


    }


    [Serializable]
    public class EnemyVisualData
    {
        public string objectKey;
    }

}
