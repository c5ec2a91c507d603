/*
 * Slides a glove toward a point set by SetTarget at GloveSpeed per second, in x and y only. Reset
 * snaps it back to the position captured in Awake.
 */
using UnityEngine;
using SyreVik.Framework;

public class CatchPoint : MonoBehaviour
{
    private enum eStatus
    {
        None,
        Update
    }

    public Transform Glove;
    public float GloveSpeed = 0;
    private Vector3 _gloveStartPosition;
    private eStatus _status = eStatus.None;
    private Vector3 _endPos = Vector3.zero;
    
    public void Reset()
    {
        Glove.position = _gloveStartPosition;
        _status = eStatus.None;
    }
    
    public void SetTarget(Vector3 inEndPos)
    {
        _endPos = inEndPos;
        _status = eStatus.Update;
    }

    void Awake()
    {
        _gloveStartPosition = Glove.position;
        _status = eStatus.None;
    }

    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (_status == eStatus.Update)
        {
            Vector3 newPos = Vector3.MoveTowards(Glove.position, _endPos, GloveSpeed * Time.deltaTime);
            // Z is restored after the move, so the glove moves only in x and y. The stop test
            // below passes only when _endPos has the same z as the glove.
            newPos.z = Glove.position.z;
            Glove.position = newPos;
            
            if (Glove.position == _endPos)
            {
                _status = eStatus.None;
            }
        }
    }
}
