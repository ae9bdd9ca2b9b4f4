/*
 * Once, at start, scales this object's x and y by how the screen's width compares to a 640:1136
 * aspect at the current height, and resets z scale to 1.
 */
using UnityEngine;

public class MultiResolution : MonoBehaviour
{
    private Transform m_transform;
    private static float BASE_WIDTH = 640;
    private static float BASE_HEIGHT = 1136;
    float baseRatio;
    float percentScale;

    public bool isExpand = true;

    void Start()
    {
        m_transform = transform;

        setScale();
    }

    private void setScale()
    {
        // For example, on a 1080x1920 screen the width is 640/1136*1920 ≈ 1081.7, so percentScale
        // ≈ 0.998.
        baseRatio = ((BASE_WIDTH / BASE_HEIGHT) * Screen.height);
        percentScale = Screen.width / baseRatio;

        if(isExpand)
        {
            m_transform.localScale = new Vector3(m_transform.localScale.x * percentScale, m_transform.localScale.y * percentScale, 1);
        }
        else
        {
            // With isExpand off, the same factor is applied inversely.
            m_transform.localScale = new Vector3(m_transform.localScale.x / percentScale, m_transform.localScale.y / percentScale, 1);
        }
    }
    
}
