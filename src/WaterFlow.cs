/*
 * Scrolls the material's main texture by elapsed time times each speed, so after 10 seconds the
 * default offset is (1, -1).
 */
using UnityEngine;


public class WaterFlow : MonoBehaviour
{
  public float m_SpeedU = 0.1f;
  public float m_SpeedV = -0.1f;
    
  void Update ()
  {
     float offsetU = Time.time * m_SpeedU;
     float offsetV = Time.time * m_SpeedV;
      
     if (renderer)
     {
        renderer.material.mainTextureOffset = new Vector2 (offsetU,offsetV);
     }
  }
}
