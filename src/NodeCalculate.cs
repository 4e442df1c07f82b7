/*
 * Keeps a mission-point counter shown in a UI Text as done/total. SumNode raises the total,
 * NodeChange raises the done count, and each call redraws the text, e.g. 2/5.
 */
using UnityEngine;
using UnityEngine.UI;



//任务点计数statictext，单例
public class NodeCalculate : MonoBehaviour
{

   private static NodeCalculate _instance;
    /// <summary>
    /// The instance is found in the scene on first access and then cached; FindObjectOfType gives
    /// null when no instance exists.
    /// </summary>
    public static NodeCalculate GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<NodeCalculate>();
            }
            
            return _instance;
        }
    }
    int sum;
    public int currnum;

    public Text showtext;

    void Start()
     {
        UpdateShowNode();
     }
    public void SumNode()
    {
        sum++;
        UpdateShowNode();
    }
    public void NodeChange()
    {
        currnum++;
        UpdateShowNode();
    }
    public void UpdateShowNode()
    {
        showtext.text = currnum + "/" + sum;
    }
 }
