using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UnityEngine.NavMeshAgent))]
public class AgentController : MonoBehaviour {
    public  GameObject pointer;
    /// <summary>
    /// This is static, so every agent shares one pointer and only the first Start creates it.
    /// </summary>
    static GameObject pointerObj;
    UnityEngine.NavMeshAgent agent;

    Vector3[] path;

    // Use this for initialization
    void Start () {
        // Create a pointer and instantiate in scene.
        if (!pointerObj)
            pointerObj = (GameObject)Instantiate(pointer, transform.position, Quaternion.identity);

        agent = GetComponent<UnityEngine.NavMeshAgent>();
    }
    void OnDestroy()
    {
        StopCoroutine("GoToDestination");
    }
    // Update is called once per frame
    void Update () {
        // Move the pointer to the mouse click position
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                pointerObj.transform.position = hit.point;

                // The agent warps to each even-indexed point and walks to the point after it.
                path = NavMeshExtension.PortalManager.GetPath(transform.position, pointerObj.transform.position);

                // Cancels any trip in progress, so a new click starts cleanly on the new path.
                StopAllCoroutines();
                StartCoroutine(GoToDestination());
            }
        }
    }
    IEnumerator GoToDestination()
    {
        int i = 0;

        while (i < path.Length)
        {
            // First step is to warp the agent to the beginning off the path.
            agent.Warp(path[i]);
            i++;
            agent.SetDestination(path[i]);
            // A trip that ended stopped the agent; a new destination does not restart it by itself.
            agent.Resume();

            // The destination is computed asynchronously, and remainingDistance is not meaningful
            // until pathPending clears.
            while (agent.pathPending)
                yield return null;

            float remain = agent.remainingDistance;
            // Then keep moving to the end of the path.
            while (remain == System.Single.PositiveInfinity ||                          // For some reason remainingDistance is equal to infinity before agent start moving.
                (remain - agent.stoppingDistance > System.Single.Epsilon || agent.pathStatus != UnityEngine.NavMeshPathStatus.PathComplete))    // remainingDistance = stoppingDistance when agent reach the destination.
            {
                remain = agent.remainingDistance;
                yield return null;
            }
            // Steps past the point just reached, because the next segment begins by warping to the
            // point after it.
            i++;
        }
        // Stop the agent when it reach the destination.
        agent.Stop(true);
    }
}
