using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a new passer-by of the market with each question
/// </summary>
public class RandomDatasUI : MonoBehaviour
{
    [SerializeField] private Text passerByField;
    [SerializeField] private List<string> names = new List<string>();
    [SerializeField] private List<string> jobs = new List<string>();

    /// <summary>
    /// Pick a new passer-by
    /// </summary>
    public void GenerateRandomDatas()
    {
        passerByField.text = names[Random.Range(0, names.Count)] + ", " + jobs[Random.Range(0, jobs.Count)];
    }
}
