/*
 * Keeps a list of character objects and shows exactly one at a time, stepping through them on
 * request and spinning the shown one with horizontal touch drags. listUpdate is the one place that
 * hides every entry, shows and readies the one at curIndex, and records it in curSel. prev, next
 * and findCurSelect each change curIndex first and then call it.
 */
using UnityEngine;

public class CharList : MonoBehaviour
{
  public GameObject[] cl;
  public int curIndex = 0;
  public GameObject curSel;

  /// <summary>
  /// Screen position where the current touch began; the drag distance in Update is measured from
  /// here.
  /// </summary>
  Vector3 touchStartPos = new Vector3();

  private void Start()
  {
    listUpdate();
  }

  private void Update()
  {
    if (Input.touchCount < 1)
      return;

    Touch t = Input.GetTouch(0);
    switch (t.phase)
    {
      case TouchPhase.Began:
        touchStartPos = t.position;
        break;

      case TouchPhase.Moved:
        float dis = 0f;
        // A drag to the right gives a negative distance and a drag to the left a positive one.
        // Because the straight-line distance is used, vertical drift adds to it too: from (100,50)
        // to (130,90) the distance is 50, dis is -50 and rotateMesh gets -2.5.
        if (t.position.x > touchStartPos.x)
        {
          dis = -Vector3.Distance(t.position, touchStartPos);
        }
        else
        {
          dis = Vector3.Distance(t.position, touchStartPos);
        }

        curSel.GetComponentInChildren<Player>().rotateMesh(dis / 20);
        break;

      case TouchPhase.Ended:
        touchStartPos = Vector3.zero;
        break;
    }
  }

  void listUpdate()
  {
    for (int i = 0; i < cl.Length; i++)
    {
      cl[i].SetActive(false);
    }
    cl[curIndex].SetActive(true);
    cl[curIndex].GetComponent<Player>().readyCharacter();

    curSel = cl[curIndex];
  }

  public void prev()
  {
    curIndex--;
    // Clamps at the first entry instead of wrapping around.
    if (curIndex < 0)
    {
      curIndex = 0;
    }
    listUpdate();
  }

  public void next()
  {
    curIndex++;
    if (curIndex >= cl.Length)
    {
      curIndex = cl.Length - 1;
    }
    listUpdate();
  }

  public void findCurSelect()
  {
    string cn = DataManager.instance.getCurSelChar();
    for (int i = 0; i < cl.Length; i++)
    {
      // If no codename matches, curIndex keeps its previous value.
      if (cl[i].GetComponent<Player>().codename == cn)
      {
        curIndex = i;
        break;
      }
    }

    listUpdate();
  }
}
