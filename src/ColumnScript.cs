/*
 * A column of cells. Generate() makes every listed cell and the extra cell pick a random element.
 * Generate(id_0, id_1, id_2) sets the first three cells to given element ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColumnScript : MonoBehaviour {

    public CellScript additionalCell;
    public List<CellScript> cellCollection;


    public void Generate()
    {
        Debug.Log("Column.Generate");
        foreach (var cell in cellCollection)
        {
            cell.Generate();
        }
        additionalCell.Generate();
    }
    /// <summary>
    /// Only cells 0 to 2 receive ids. Any further cell logs an error and keeps its element,
    /// additionalCell is left unchanged, and with fewer than three cells the unused ids are
    /// ignored.
    /// </summary>
    public void Generate(int id_0, int id_1, int id_2)
    {
        for (int i = 0; i < cellCollection.Count; i++)
        {
            switch (i)
            {
                case 0:
                    cellCollection[i].Generate(id_0);
                    break;
                case 1:
                    cellCollection[i].Generate(id_1);
                    break;
                case 2:
                    cellCollection[i].Generate(id_2);
                    break;
                default:
                    Debug.Log("TEST_CUSTOM func : Column Generate ERROR!");
                    break;
            }
        }
    }
}
