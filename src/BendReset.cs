/*
 * Zeroes the "_QOffset" vector on every material in both arrays once at start, so all renderers
 * that share these materials begin play with no offset applied.
 */
using UnityEngine;

public class BendReset : MonoBehaviour {



  


public    Material[] environmentMaterials;
public    Material[] environmentAlphaMaterials ;
    // Use this for initialization
    void Start () {


        foreach (var mat in environmentAlphaMaterials)
        {
            mat.SetVector("_QOffset", new Vector4(0, 0, 0, 0));
        }
        foreach (var mat in environmentMaterials)
        {
            mat.SetVector("_QOffset", new Vector4(0, 0, 0, 0));
        }
    }

    // Update is called once per frame
    void Update () {
      
    }
}
