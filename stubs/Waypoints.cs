// Stand-in for the waypoint movement package: PathManager holds the waypoints, hoMove moves its object
// along them. Own code written from the scripts' calls.
using System.Collections;
using UnityEngine;

public class PathManager : MonoBehaviour
{
    public Transform[] waypoints;
}

public class hoMove : MonoBehaviour
{
    public float speed = 10;
    // The message sent to this object at each waypoint reached.
    public string pointMessage;
    public float[] StopAtPoint;
    public int currentPoint;
    PathManager path;
    Coroutine moving;

    public void SetPath(PathManager newPath)
    {
        path = newPath;
        StopAtPoint = new float[newPath.waypoints.Length];
    }

    public void StartMove() => moving = StartCoroutine(Move());

    public void Stop()
    {
        if (moving != null)
            StopCoroutine(moving);
    }

    // From waypoint to waypoint at speed, waiting StopAtPoint[i] seconds at point i; then again from the first.
    IEnumerator Move()
    {
        while (true)
            for (int i = 0; i < path.waypoints.Length; i++)
            {
                while (transform.position != path.waypoints[i].position)
                {
                    transform.position = Vector3.MoveTowards(transform.position, path.waypoints[i].position, speed * Time.deltaTime);
                    yield return null;
                }
                currentPoint = i;
                gameObject.SendMessage(pointMessage, null, SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds(StopAtPoint[i]);
            }
    }
}
