/*
 * Dresses a character at random on Start or from the inspector button: one of each head, body, hat
 * and glasses object is left active, body-part materials share one gradient colour, and clothing
 * materials each get their own.
 */
using System.Collections.Generic;
using NaughtyAttributes;
using System.Linq;
using UnityEngine;

namespace BalsaCore.Peeps
{
  public class PeepRandomizer : MonoBehaviour
  {
    public List<GameObject> heads;
    public List<GameObject> bodies;
    public List<GameObject> hats;
    public List<GameObject> glasses;
    public List<Renderer> renderersBodyParts;
    protected IEnumerable<Material> matsBodyParts;
    public List<Renderer> renderersClothing;
    protected IEnumerable<Material> matsClothing;
    public Gradient bodyColourRange;

    [Button]
    public void Randomize()
    {
      RandomizeGOs();
      RandomizeColours();
    }

    private void RandomizeGOs()
    {
      // Random.Range with ints excludes the upper bound, so exactly one entry of a non-empty list
      // stays active; an empty list just runs no loop.
      int headInd = Random.Range(0, heads.Count);
      for (int i = 0; i < heads.Count; i++)
        heads[i].SetActive(i == headInd);

      int bodyInd = Random.Range(0, bodies.Count);
      for (int i = 0; i < bodies.Count; i++)
        bodies[i].SetActive(i == bodyInd);

      int hatInd = Random.Range(0, hats.Count);
      for (int i = 0; i < hats.Count; i++)
        hats[i].SetActive(i == hatInd);

      int glassesInd = Random.Range(0, glasses.Count);
      for (int i = 0; i < glasses.Count; i++)
        glasses[i].SetActive(i == glassesInd);
    }

    private void RandomizeColours()
    {
      LazyInitMaterials();

      // One sample at a random point on the gradient is shared, so skin, sclera and limbs match.
      Color bodyCol = bodyColourRange.Evaluate(Random.value);
      //set sclera, skin, and any limbs as match
      foreach (Material m in matsBodyParts)
        m.color = bodyCol;

      //set everything else as random
      foreach (Material m in matsClothing)
        m.color = Random.ColorHSV().A(1f);
    }

    private void LazyInitMaterials()
    {
      if (matsBodyParts.IsNullOrEmpty())
      {
        // SelectMany is deferred: the query, not a material list, is stored, so the renderers'
        // materials are read again on each enumeration.
        matsBodyParts = renderersBodyParts.SelectMany(r => r.materials);
      }

      if (matsClothing.IsNullOrEmpty())
      {
        matsClothing = renderersClothing.SelectMany(r => r.materials);
      }
    }

    public void Start()
    {
      Randomize();
    }
  }
}
