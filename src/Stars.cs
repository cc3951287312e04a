/*
 * Star row whose children are named 1, 2, 3 and so on. init sets each child's Animator state
 * integer to 1 up to currentCount, 2 up to maxCount and 0 beyond; with max 5 and current 2, the
 * states are 1, 1, 2, 2, 2.
 */
using UnityEngine;

/// <summary>
/// 显示星星
/// </summary>
public class Stars : MonoBehaviour
{
    private int maxCount;
    private int currentCount;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void init(int maxCount, int currentCount)
    {
        this.maxCount = maxCount;
        this.currentCount = currentCount;
        if (maxCount < currentCount)
        {
            // Only the parameter is clamped, and the currentCount field keeps the unclamped value;
            // with max 3 and current 5, children 1 to 3 get state 1.
            currentCount = maxCount;
        }
        foreach (Transform child in transform)
        {
            child.GetComponent<Animator>().SetInteger("state", 0);
        }
        foreach (Transform child in transform)
        {
            // Every child name must parse as an integer, or int.Parse throws.
            int index = int.Parse(child.name);
            if (index <= currentCount)
            {
                child.GetComponent<Animator>().SetInteger("state", 1);
            }
            else if (index <= maxCount)
            {
                child.GetComponent<Animator>().SetInteger("state", 2);
            }
            else
            {
                child.GetComponent<Animator>().SetInteger("state", 0);
            }
        }
    }
}
