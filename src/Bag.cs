/*
 * Keeps a 3 by 5 grid of inventory slots, each holding an index into Objects and a stack count
 * shown as text. Occupied slots stay packed at the front in row-major order. So
 * currentCountObjects is both the number of used slots and the next free one. AddToBag stacks an
 * item or appends it there, and RefreshTable repacks the grid after a slot empties. SetActiveItem
 * records the chosen slot, and Drop, Build and StopBuild then act on it. OnEnable brings counts in
 * line with PlayerState resources, and Save and Load mirror the grid through PlayerPrefs under a
 * prefix the caller gives.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bag : MonoBehaviour
{
    #region publicFields
    public Image ItemBackground;
    public RectTransform BagSet;
    public Transform EnviropmentT;
    public Image BagDefItem;
    public GameObject[] Objects;
    /// <summary>
    /// Descriptions taken from each Objects entry's ItemInfoText, at the same indexes as Objects.
    /// </summary>
    string[] objectsInfo;
    public GameObject player;
    private PlayerMove pm;
    /// <summary>
    /// Slot backgrounds, read into the grid in row-major order; there must be at least 15, each
    /// carrying an Outline.
    /// </summary>
    public Image[] itemsBox;
    #endregion
    #region privateVariables
    private Image[,] items;
    private Image[,] itemsImage;
    /// <summary>
    /// Index into Objects for each slot, -1 when empty; 0 to 4 are the raw resources that Drop also
    /// takes from PlayerState.
    /// </summary>
    private int[,] itemsID;
    private int currentItemID;
    /// <summary>
    /// Row and column of the selected slot, used by Build, StopBuild and RefreshText.
    /// </summary>
    private int curI;
    private int curJ;
    /// <summary>
    /// Number of occupied slots; reaching 15 sets isFull and turns ButtonCraft red.
    /// </summary>
    private int currentCountObjects;
    Pause pause;

    private Text[,] countElementText;
    private int[,] countElement;
    private int countRows = 3;
    private int countCols = 5;
    private bool isFull;
    public Image ButtonCraft;
    #endregion
    Vector3 startPos = new Vector3(0, 0, 0);
    public BagInfo bagInfo;
    public PlayerBuild playerBuild;
    private void Awake()
    {
        currentCountObjects = 0;
        currentItemID = -1;
        curI = 0;
        curJ = 0;
        pm = player.GetComponent<PlayerMove>();
        isFull = false;
        items = new Image[countRows, countCols];
        itemsID = new int[countRows, countCols];
        itemsImage = new Image[countRows, countCols];
        
        countElementText = new Text[countRows, countCols];
        countElement = new int[countRows, countCols];

        // k walks itemsBox while currentCountObjects steps with it, so (n / 5, n % 5) addresses
        // the same slot for the new icon; the counter is reset to 0 afterwards.
        int k = 0;
        for (int i = 0; i < countRows; i++)
        {
            
            for (int j = 0; j < countCols; j++)
            {
                items[i, j] = itemsBox[k];
                k++;

                items[i, j].GetComponent<Outline>().enabled = false;

                itemsID[i, j] = -1;

                Image g = Instantiate(BagDefItem, items[(currentCountObjects)/countCols, (currentCountObjects) % countCols].transform);
                itemsImage[(currentCountObjects)/countCols, (currentCountObjects) % countCols] = g;               
                currentCountObjects++;


                // The icon copy of BagDefItem must hold a Text child, which shows the count.
                countElementText[i, j] = itemsImage[i, j].gameObject.GetComponentInChildren<Text>();

                countElement[i, j] = 0;
            }
        }
        currentCountObjects = 0;

        pause = Camera.main.GetComponent<Pause>();
        objectsInfo = new string[Objects.Length];
        for (int i=0;i<Objects.Length;i++)
        {
            objectsInfo[i] = Objects[i].GetComponent<ItemInfoText>().Info;
        }
    }
    private void OnEnable()
    {
        // Syncs the grid with PlayerState resources, whose indexes match Objects, and does nothing
        // on null. For a slot holding resource k, a higher stored count is reached by calling
        // AddToBag the difference times, a lower one overwrites the count, and zero empties the
        // slot. For example, a slot count of 2 with resources[k] at 5 gives three AddToBag calls
        // and a count of 5.
        int[] resources = PlayerState.GetResourses();
        if (resources != null)
        {
            bool[] isExist = new bool[resources.Length];
            isExist.Initialize();
            for (int i = 0; i < countRows; i++)
            {
                for (int j = 0; j < countCols; j++)
                {
                    for (int k = 0; k < isExist.Length; k++)
                    {
                        if (itemsID[i, j] == k)
                        {
                            isExist[k] = true;
                            int previousCount = countElement[i, j];
                            for (int l = previousCount; l < resources[k]; l++)
                            {
                                AddToBag(Objects[k]);
                            }
                            if (previousCount > resources[k])
                            {
                                countElement[i, j] = resources[k];
                                countElementText[i, j].text = countElement[i, j].ToString();
                                RefreshTable();
                            }
                            if (resources[k] == 0)
                            {
                                itemsID[i, j] = -1;
                                currentItemID = -1;
                                currentCountObjects--;
                                RefreshTable();

                                isFull = false;
                                ButtonCraft.color = Color.white;
                                items[curI, curJ].GetComponent<Outline>().enabled = false;
                                bagInfo.RemoveInfo();
                                // The repack moved the next item into this slot, so it is matched
                                // again from the first resource.
                                k = -1;
                            }
                        }
                    }
                }
            }
            // A resource with no slot yet is added one unit at a time: the first call opens a slot
            // and later calls stack onto it.
            for (int i = 0; i < isExist.Length; i++)
            {
                if (!isExist[i])
                {
                    for (int j = 0; j < resources[i]; j++)
                    {
                        AddToBag(Objects[i]);
                    }
                }
            }
        }
    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Finds the slot whose Outline is the one passed, highlights it and turns off every other
    /// highlight, then shows or clears its info. An Outline that is on no slot only turns all
    /// highlights off.
    /// </summary>
    public void SetActiveItem(Outline outline)
    {
        for (int i = 0; i < countRows; i++)
        {
            for (int j = 0; j < countCols; j++)
            {
                if (items[i, j].GetComponent<Outline>().Equals(outline))
                {
                    outline.enabled = true;
                    currentItemID = itemsID[i, j];
                    Debug.Log("curID " + currentItemID);
                    Debug.Log("curCount " + countElement[i, j]);
                    curI = i;
                    curJ = j;

                    if (currentItemID != -1)
                    {
                        bagInfo.SetItemInfo(Objects[currentItemID].GetComponent<TextureToSprite>().sprite, objectsInfo[currentItemID]);
                    }
                    else
                    {
                        bagInfo.RemoveInfo();
                    }
                }
                else
                {
                    items[i, j].GetComponent<Outline>().enabled = false;

                }
            }
        }
    }

    /// <summary>
    /// Looks up Object's index in Objects; an object not listed there changes nothing. Only the
    /// first currentCountObjects slots are searched, which works because occupied slots are packed.
    /// </summary>
    public void AddToBag(GameObject Object)
    {
        bool isDuplicate = false;
        for (int i = 0; i < Objects.Length; i++)
        {
            if (Objects[i].Equals(Object))
            {
                for (int j = 0; j < currentCountObjects; j++)
                {
                    int iItem = j / countCols;
                    int jItem = j % countCols;

                    if (itemsID[iItem,jItem] == i)
                    {
                        countElement[iItem, jItem]++;
                        countElementText[iItem, jItem].text = countElement[iItem, jItem].ToString();
                        isDuplicate = true;
                    }
                }

                // No stack exists yet, so the item takes the next free slot if one is left; for
                // example, with 7 slots used it goes to row 1, column 2.
                if (!isDuplicate && currentCountObjects < countRows * countCols)
                {
                    countElement[currentCountObjects / countCols, currentCountObjects % countCols]++;
                    countElementText[currentCountObjects / countCols, currentCountObjects % countCols].text = countElement[currentCountObjects / countCols, currentCountObjects % countCols].ToString();

                    itemsImage[(currentCountObjects) / countCols, (currentCountObjects) % countCols].transform.localPosition = new Vector3(0, 0, 0);
                    itemsImage[currentCountObjects / countCols, currentCountObjects % countCols].sprite = Object.GetComponent<TextureToSprite>().sprite;
                    itemsImage[currentCountObjects / countCols, currentCountObjects % countCols].color = new Color(1, 1, 1, 1);

                    itemsID[currentCountObjects / countCols, currentCountObjects % countCols] = i;
                    currentCountObjects++;
                }

                break;
            }
        }
        if (currentCountObjects >= countRows * countCols)
        {
            isFull = true;
            ButtonCraft.color = Color.red;
        }

    }
    public void AddToBagRes(int resID, int resCount)
    {
    }
    public void Build()
    {
        // Raw resources 0 to 4 and an empty selection cannot be built. The whole stack count goes
        // to PlayerBuild, and Pause.Paused(4) switches to build mode with time still running.
        if (currentItemID != -1 && currentItemID != 0 && currentItemID != 1 && currentItemID != 2 && currentItemID != 3 && currentItemID != 4)
        {
            playerBuild.enabled = true;
            playerBuild.buildObject = Objects[currentItemID];
            playerBuild.CountObject = countElement[curI, curJ];
            pause.Paused(4);
        }
    }
    /// <summary>
    /// Takes the count left after building and writes it to the slot chosen when Build started. At
    /// zero or below, the slot is emptied and the grid repacked; the highlight is cleared in every
    /// case.
    /// </summary>
    public void StopBuild(int count)
    {

        countElement[curI, curJ] = count;
        countElementText[curI, curJ].text = countElement[curI, curJ].ToString();

        if (countElement[curI, curJ] <= 0)
        {
            itemsID[curI, curJ] = -1;
            currentItemID = -1;

            currentCountObjects--;
            bagInfo.RemoveInfo();

            RefreshTable();

            isFull = false;
            ButtonCraft.color = Color.white;
        }
        items[curI, curJ].GetComponent<Outline>().enabled = false;
        RefreshTable();
    }

    /// <summary>
    /// Repacks occupied slots to the front, with k as the next target slot, then clears the icons,
    /// text and counts of the remaining slots.
    /// </summary>
    private void RefreshTable()
    {
        int k = 0;

        for (int i = 0; i < countRows; i++)
        {
            for (int j = 0; j < countCols; j++)
            {
                if (itemsID[i, j] != -1)
                {
                    int id = itemsID[i, j];
                    string text = countElementText[i, j].text;
                    int count = countElement[i, j];

                    itemsID[k / countCols, k % countCols] = itemsID[i, j];
                    countElementText[k / countCols, k % countCols].text = countElementText[i, j].text;
                    countElement[k / countCols, k % countCols] = countElement[i, j];
                    itemsImage[k / countCols, k % countCols].sprite = Objects[itemsID[i,j]].GetComponent<TextureToSprite>().sprite;
                    
                    itemsImage[k / countCols, k % countCols].color = new Color(1, 1, 1, 1);

                    itemsID[i, j] = -1;

                    countElementText[i, j].text = string.Empty;
                    countElement[i, j] = 0;
                    // When a slot is already in place, the clearing above undid it, so its saved
                    // values are put back.
                    if (k / countCols == i && k % countCols == j)
                    {
                        itemsID[i, j] = id;
                        countElementText[i, j].text = text;
                        countElement[i, j] = count;
                    }

                    // Sets i and j so that the loop's j++ resumes at slot k. At a row start the
                    // column would be -1, so it steps back to the last column (4) of the previous
                    // row and the outer loop advances. For k = 5: i becomes 0 and j becomes 4, j++
                    // ends the row, and scanning resumes at row 1, column 0.
                    k++;
                    i = k / countCols;
                    j = (k % countCols) - 1;
                    if (i > 0 && j < 0)
                    {
                        i--;
                        j = 4;
                    }
                }
                else if (itemsID[i, j] == -1 && itemsImage[i, j] != null)
                {
                    itemsImage[i, j].sprite = BagDefItem.sprite;
                    itemsImage[i, j].color = new Color(0, 0, 0, 0);
                    countElementText[i, j].text = string.Empty;
                    countElement[i, j] = 0;
                }
            }
        }
    }
    public bool IsFull()
    {
        return isFull;
    }
    /// <summary>
    /// Spawns one of the selected item in front of the player and takes one from the stack.
    /// </summary>
    public void Drop()
    {
        if (currentItemID == 0 || currentItemID == 1 || currentItemID==2 || currentItemID == 3 || currentItemID == 4)
        {
            // For a raw resource, the PlayerState count must be above zero and is lowered by one;
            // otherwise Drop returns with nothing spawned.
            if (currentItemID == 0)
            {
                if (PlayerState.GetTree() > 0)
                    PlayerState.AddTree(-1);
                else
                    return;
            }
            else if (currentItemID == 1)
            {
                if (PlayerState.GetRock() > 0)
                    PlayerState.AddRock(-1);
                else
                    return;
            }
            else if (currentItemID == 2)
            {
                if (PlayerState.GetAbstractRes() > 0)
                    PlayerState.AddAbstractRes(-1);
                else
                    return;
            }
            else if (currentItemID == 3)
            {
                if (PlayerState.GetCoal() > 0)
                    PlayerState.AddCoal(-1);
                else
                    return;
            }
            else if (currentItemID == 4)
            {
                if (PlayerState.GetIron() > 0)
                    PlayerState.AddIron(-1);
                else
                    return;
            }
            // The copy lands one unit toward the player's facing side, bottom-aligned with the
            // player by scale heights, slightly deeper in z, under EnviropmentT. For example, a
            // player at (3, 2) facing -1 and 2 tall, with an object 1 tall, gives (2, 1.5).
            if (currentItemID != -1)
                Instantiate(Objects[currentItemID], new Vector3(player.transform.position.x + 1 * pm.GetPlayerTurn(), player.transform.position.y - player.transform.lossyScale.y / 2 + Objects[currentItemID].transform.lossyScale.y / 2, player.transform.position.z + 0.01f), new Quaternion(), EnviropmentT);

            RefreshTable();
            RefreshText();

        }
        else if (currentItemID != -1)
        {
            Instantiate(Objects[currentItemID], new Vector3(player.transform.position.x + 1 * pm.GetPlayerTurn(), player.transform.position.y - player.transform.lossyScale.y / 2 + Objects[currentItemID].transform.lossyScale.y / 2, player.transform.position.z + 0.01f), new Quaternion(), EnviropmentT);

            if (countElement[curI, curJ] >= 1)
                RefreshText();

            RefreshTable();

            // Toggles canvas 2 through Pause after a non-resource item is dropped.
            pause.Paused(2);
        }
    }
    /// <summary>
    /// Takes one from the selected stack; at zero it empties the slot, repacks the grid, and clears
    /// the full flag, the highlight and the info.
    /// </summary>
    private void RefreshText()
    {


        countElement[curI, curJ]--;
        countElementText[curI, curJ].text = countElement[curI, curJ].ToString();
        if (countElement[curI, curJ] <= 0)
        {
            itemsID[curI, curJ] = -1;
            currentItemID = -1;

            currentCountObjects--;
            RefreshTable();

            isFull = false;
            ButtonCraft.color = Color.white;
            items[curI, curJ].GetComponent<Outline>().enabled = false;
            bagInfo.RemoveInfo();
        }
    }

    /// <summary>
    /// Keys are the prefix, then "ids" or "count", then row + "/" + column, for example "2ids1/3"
    /// for prefix 2; PlayerPrefs.Save then writes them out.
    /// </summary>
    public void Save(string scenIDstr)
    {
        for (int i = 0; i < countRows; i++)
        {
            for (int j = 0; j < countCols; j++)
            {
                PlayerPrefs.SetInt(scenIDstr + "ids" + i + "/" + j, itemsID[i, j]);
                PlayerPrefs.SetInt(scenIDstr + "count" + i + "/" + j, countElement[i, j]);
            }
        }
        PlayerPrefs.SetInt(scenIDstr + "curCountItem", currentCountObjects);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads the keys Save writes under the same prefix; keys never written read as 0. Icons are
    /// recentred, and RefreshTable repacks the grid and redraws sprites from the loaded ids.
    /// </summary>
    public void Load(string scenIDstr)
    {

        for (int i = 0; i < countRows; i++)
        {
            for (int j = 0; j < countCols; j++)
            {
                itemsID[i, j] = PlayerPrefs.GetInt(scenIDstr + "ids" + i + "/" + j);
                countElement[i, j] = PlayerPrefs.GetInt(scenIDstr + "count" + i + "/" + j);
                countElementText[i, j].text = countElement[i, j].ToString();

                itemsImage[i, j].rectTransform.localPosition = startPos;
            }
        }
        currentCountObjects = PlayerPrefs.GetInt(scenIDstr + "curCountItem");

        RefreshTable();
    }
}
