/*
 * Colors the field sprites on Awake, either at random or from a preset chosen by fieldId, and then
 * may switch on the crowd.
 */
using UnityEngine;

public class FieldRandomizer : MonoBehaviour
{
    public int fieldId = -1;
    public bool crowd = true;

    //Game field
    public SpriteRenderer fieldBack;
    public SpriteRenderer fieldLeft;
    public SpriteRenderer fieldRight;
    public SpriteRenderer fieldCenter;

    //Possible colors for field
    public Color[] fieldBackColors;
    public Color[] fieldPropsColors;

    public string[] fieldSetup;

    public GameObject crowdObject;

    void Awake() {
        Setup();
    }

    public void Setup() {
        // -1 means random. An id past the end of fieldSetup leaves the sprite colors as they are.
        if(fieldId == -1) {
            SetupRandomField();
        } else {
            if(fieldId < fieldSetup.Length) {
                SetupWithFieldSetup(fieldSetup[fieldId]);
            }
        }

        // The crowd is only activated here and never hidden.
        if(crowd) {
            crowdObject.SetActive(true);
        }
    }

    void SetupRandomField() {
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Length-1.
        // All three props share one color.
        Color randBack = fieldBackColors[Random.Range(0, fieldBackColors.Length)];
        Color randProp = fieldPropsColors[Random.Range(0, fieldPropsColors.Length)];
        fieldBack.color = randBack;
        fieldLeft.color = randProp;
        fieldRight.color = randProp;
        fieldCenter.color = randProp;
    }

    /// <summary>
    /// A preset is two comma-separated indices, back then props: "2,0" gives fieldBackColors[2] and
    /// fieldPropsColors[0].
    /// </summary>
    void SetupWithFieldSetup(string fieldSetup) {
        char[] delimiter = {','};
        string[] fieldSetups = fieldSetup.Split(delimiter);
        Color backColor = fieldBackColors[int.Parse(fieldSetups[0])];
        Color propColor = fieldPropsColors[int.Parse(fieldSetups[1])];
        fieldBack.color = backColor;
        fieldLeft.color = propColor;
        fieldRight.color = propColor;
        fieldCenter.color = propColor;
    }
}
