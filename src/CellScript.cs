using UnityEngine;
using UnityEngine.UI;


public class CellScript : MonoBehaviour {

    GameManager gameManager;
    public PlayElement playElement;
    public Image image;


    void Start()
    {
        // Matched by exact object name. GameObject.Find returns null for a missing or inactive
        // object, and GetComponent then throws.
        gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();
        // gameManager is set only here, so any Generate call made before Start has no manager to
        // use.
        Generate();
    }

    /// <summary>
    /// Generate this cell randomly
    /// </summary>
    public void Generate()
    {
        this.playElement = gameManager.GetPlayElement();
        image.sprite = this.playElement.sprite;
    }

    /// <summary>
    /// Generate cell with the play element of the given id in GameManager
    /// </summary>
    /// <param name="idElement">Id of the element to put on the cell</param>
    public void Generate( int idElement)
    {
        GenerateCell(idElement);
    }
    void GenerateCell( int idPlayElement)
    {
        // idPlayElement must be a valid index into gameManager.playElements.
        playElement = gameManager.playElements[idPlayElement];
        image.sprite = playElement.sprite;
    }
}
