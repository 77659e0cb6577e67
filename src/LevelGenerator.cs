/*
 * Scatters random prefabs over terrain inside a rectangle centred on this object, and is run from
 * the component's context menu. GenerateMap first clears existing children with ClearMap. For each
 * of objectCount attempts it picks a prefab and an X/Z point, casts a ray straight down from
 * hauteurDuCiel above the object, and parents an instance with a random yaw at the hit point.
 * Attempts that pick a null slot or hit nothing are skipped, so fewer than objectCount objects can
 * result.
 */
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
    public int objectCount = 50;          
    public Vector2 mapSize = new Vector2(50, 50);

    [Tooltip("La hauteur depuis laquelle le laser est tiré vers le bas. Doit être plus haute que vos montagnes.")]
    [Header("Paramètres de Terrain")]
    public float hauteurDuCiel = 100f;    
    [Header("Paramètres de génération")]
    public GameObject[] prefabsToSpawn;

    [ContextMenu("Nettoyer la zone")]
    public void ClearMap()
    {
        // Children are walked from last to first because DestroyImmediate removes each one at once
        // and shifts the indices of those after it.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }

    [ContextMenu("Générer les objets")]
    public void GenerateMap()
    {
        if (prefabsToSpawn == null || prefabsToSpawn.Length == 0)
        {
            Debug.LogWarning("Veuillez assigner au moins un Prefab dans la liste !");
            return;
        }

        ClearMap();

        for (int i = 0; i < objectCount; i++)
        {
            int randomIndex = Random.Range(0, prefabsToSpawn.Length);
            if (prefabsToSpawn[randomIndex] == null) continue;

            float randomX = transform.position.x + Random.Range(-mapSize.x / 2, mapSize.x / 2);
            float randomZ = transform.position.z + Random.Range(-mapSize.y / 2, mapSize.y / 2);

            Vector3 laserOrigin = new Vector3(randomX, transform.position.y + hauteurDuCiel, randomZ);

            RaycastHit hit;

            // The ray is twice the sky height, so it reaches ground as far below the object as it
            // starts above; for example, 100 gives a 200-unit ray from y+100 down to y-100.
            if (Physics.Raycast(laserOrigin, Vector3.down, out hit, hauteurDuCiel * 2f))
            {
                Vector3 spawnPosition = hit.point; 
                Quaternion randomRotation = Quaternion.Euler(0, Random.Range(0f, 360f), 0);
                Instantiate(prefabsToSpawn[randomIndex], spawnPosition, randomRotation, transform);
            }
            else
            {
                Debug.LogWarning($"Aucun sol trouvé en dessous de X: {randomX}, Z: {randomZ}.");
            }
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(transform.position, new Vector3(mapSize.x, 0.1f, mapSize.y));
    }
}
