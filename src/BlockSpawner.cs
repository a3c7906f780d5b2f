/*
 * Creates block layouts from a difficulty level and the ball's current position.
 * GetStageDifficulity builds a list for a stage, starting from ten zero entries that
 * RandomUtil.PutValues fills from two arrays chosen per stage. Spawn takes one level, works out an
 * x position that blends the ball's x with a side edge at -3 or 3, and passes it to one of four
 * builders. Each builder instantiates square, danger or VerticalTranslate prefabs as children of
 * this object through Create and returns the new GameObjects. Init must run before Spawn is asked
 * for any level other than 0, because the builders read the ball's position and collider radius.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockSpawner : MonoBehaviour
{
    [SerializeField]
    private GameObject squarePrefab;
    [SerializeField]
    private GameObject dangerPrefab;
    [SerializeField]
    private VerticalTranslate translatePrefab;

    /// <summary>
    /// Stays null until Init. Spawn reads its x position and the builders read MyCollider.radius,
    /// so those calls throw a NullReferenceException if Init was skipped.
    /// </summary>
    private ChallengeBall ball = null;

    /// <summary>
    /// Static, so it needs no spawner instance. The values that land in the list are decided by
    /// RandomUtil.PutValues; each case only chooses the two arrays it receives. Stage 0, negative
    /// stages and every stage above 6 share the default case. Each entry is written to the debug
    /// log before the list is returned.
    /// </summary>
    public static List<int> GetStageDifficulity(int stage)
    {
        List<int> difficulity = new List<int>(new int[10]);
        switch (stage)
        {
            case 1:
                RandomUtil.PutValues(difficulity, new int[] { 0, 1, 2, 3 }, new int[] { 1, 1, 2 });
                break;
            case 2:
                RandomUtil.PutValues(difficulity, new int[] { 0 }, new int[] { 1, 1, 1, 2, 2, 3 });
                break;
            case 3:
                RandomUtil.PutValues(difficulity, new int[] { 0 }, new int[] { 1, 1, 2, 2, 2, 3, 3, 4 });
                break;
            case 4:
                RandomUtil.PutValues(difficulity, new int[] { 0, 1, 2 }, new int[] { 3, 3, 3 });
                break;
            case 5:
                RandomUtil.PutValues(difficulity, new int[] { 0, 1, 2 }, new int[] { 3, 3, 3, 4, 4 });
                break;
            case 6:
                RandomUtil.PutValues(difficulity, new int[] { 0, 1, 2 }, new int[] { 3, 3, 4, 4, 4, 4 });
                break;
            default:
                RandomUtil.PutValues(difficulity, new int[] { 0, 1 }, new int[] { 2, 2, 2, 2, 3, 3, 5, 5 });
                break;
        }
        foreach(int i in difficulity)
        {
            Debug.Log(i);
        }
        return difficulity;
    }

    public void Init(ChallengeBall ball)
    {
        this.ball = ball;
    }

    /// <summary>
    /// Returns the blocks for one difficulty level, placed at an x between the ball and the edge at
    /// -3 (inLeft) or 3. Level 0 leaves the switch and returns null, so callers must expect null.
    /// Negative levels and levels above 4 take the default case.
    /// </summary>
    public List<GameObject> Spawn(int difficulty, bool inLeft)
    {
        switch (difficulty)
        {
            case 0:
                break;
            case 1:
                // Puts the blocks 42% of the way from the side edge toward the ball: ball at x 0
                // with inLeft gives 0.42 * 0 + 0.58 * -3 = -1.74.
                float ratio = 0.42f;
                float posX = ratio * ball.transform.position.x + (1 - ratio) * (inLeft ? -3 : 3);
                return GenerateBlocksFor1(posX, inLeft);
            case 2:
                // Cases 2 to 4 use the midpoint of ball and edge: ball at x 1 with inLeft false
                // gives (1 + 3) / 2 = 2.
                float position = (ball.transform.position.x + (inLeft ? -3 : 3)) / 2;
                return GenerateBlocksFor2(position, inLeft);
            case 3:
                float position2 = (ball.transform.position.x + (inLeft ? -3 : 3)) / 2;
                return GenerateBlocksFor3(position2, inLeft);
            case 4:
                float position3 = (ball.transform.position.x + (inLeft ? -3 : 3)) / 2;
                return GenerateBlocksFor4(position3, inLeft);
            default:
                // Here the position sits a third of the way from the ball toward the edge: ball at
                // x 0 with inLeft gives (2/3) * 0 + (1/3) * -3 = -1. Each false GetBool falls
                // through to the next builder, so the level 1 layout is used only after three
                // false results.
                float anotherRatio = 1f / 3;
                float anotherPosX = (1 - anotherRatio) * ball.transform.position.x + anotherRatio * (inLeft ? -3 : 3);
                if (RandomUtil.GetBool())
                {
                    return GenerateBlocksFor4(anotherPosX, inLeft);
                }
                else if (RandomUtil.GetBool())
                {
                    return GenerateBlocksFor3(anotherPosX, inLeft);
                }
                else if (RandomUtil.GetBool())
                {
                    return GenerateBlocksFor2(anotherPosX, inLeft);
                }
                return GenerateBlocksFor1(anotherPosX, inLeft);
        }
        return null;
    }

    /// <summary>
    /// Uses the square prefab only and picks one of three layouts: a single tall block raised above
    /// the center, a single tall block just below it, or an upper and lower pair with a gap between
    /// them. Every block is 0.3 wide in local scale.
    /// </summary>
    private List<GameObject> GenerateBlocksFor1(float posX, bool inLeft)
    {
        List<GameObject> spawnedList = new List<GameObject>();
        if (RandomUtil.GetBool())//Up or down
        {
            // Length is random between 4.5 and 6.5 but capped at ScreenSize.y - 2, so ScreenSize.y
            // 6 caps it at 4. The center is lifted by a fifth of the length, so a length of 5 sits
            // at y 1.
            float length = Mathf.Min(Random.Range(4.5f, 6.5f), Reg.ScreenSize.y - 2);
            float padding = length * 0.2f;
            GameObject cube = Create(squarePrefab, new Vector3(posX, padding, 0));
            cube.transform.localScale = new Vector3(0.3f, length, 1);
            spawnedList.Add(cube);
        }
        else if (RandomUtil.GetBool())
        {
            float length = Mathf.Min(Random.Range(4.5f, 6.5f), Reg.ScreenSize.y - 2);
            float padding = length * 0.05f;
            GameObject cube = Create(squarePrefab, new Vector3(posX, -padding, 0));
            cube.transform.localScale = new Vector3(0.3f, length, 1);
            spawnedList.Add(cube);
        }
        else
        {
            // Pair layout: margin is random between one and three ball radii. When isUp is true
            // both blocks shift down by margin, otherwise up, which moves the gap between them off
            // center.
            bool isUp = RandomUtil.GetBool();
            float margin = Random.Range(ball.MyCollider.radius, ball.MyCollider.radius * 3);
            float length = Mathf.Min(3.5f, Reg.ScreenSize.y - 3 - margin);
            // Before the shift the centers are at plus and minus offsetY. With radius 0.25, margin
            // 0.5 and ScreenSize.y 8, length is min(3.5, 4.5) = 3.5 and offsetY is 4, so isUp puts
            // the centers at 3.5 and -4.5.
            float offsetY = length + 0.5f;
            GameObject cube2 = Create(squarePrefab, new Vector3(posX, offsetY + (isUp ? -margin : margin), 0));
            cube2.transform.localScale = new Vector3(0.3f, length, 1);
            spawnedList.Add(cube2);
            // The lower block's length is recalculated from five ball radii, but its center still
            // uses offsetY from the upper block's length.
            length = Mathf.Min(3.5f, Reg.ScreenSize.y - ball.MyCollider.radius * 5);
            cube2 = Create(squarePrefab, new Vector3(posX, -offsetY + (isUp ? -margin : margin), 0));
            cube2.transform.localScale = new Vector3(0.3f, length, 1);
            spawnedList.Add(cube2);
        }
        return spawnedList;
    }

    /// <summary>
    /// Chooses one of four layouts: the gap pair with the lower block as danger, the pair with the
    /// upper block as danger, a single danger block, or one VerticalTranslate board. A later branch
    /// is reached only when every earlier GetBool returned false.
    /// </summary>
    private List<GameObject> GenerateBlocksFor2(float posX, bool inLeft)
    {
        List<GameObject> spawnedList = new List<GameObject>();
        if (RandomUtil.GetBool())//normal and danger
        {
            bool isUp = RandomUtil.GetBool();
            float margin = Random.Range(ball.MyCollider.radius, ball.MyCollider.radius * 3);
            float length = Mathf.Min(3.5f, Reg.ScreenSize.y - 3 - margin);
            float offsetY = length + 0.5f;
            GameObject cube2 = Create(squarePrefab, new Vector3(posX, offsetY + (isUp ? -margin : margin), 0));
            cube2.transform.localScale = new Vector3(0.3f, length, 1);
            spawnedList.Add(cube2);
            length = Mathf.Min(3.5f, Reg.ScreenSize.y - ball.MyCollider.radius * 5);
            cube2 = Create(dangerPrefab, new Vector3(posX, -offsetY + (isUp ? -margin : margin), 0));
            cube2.transform.localScale = new Vector3(0.3f, length, 1);
            spawnedList.Add(cube2);
        }
        else if (RandomUtil.GetBool())//danger and normal
        {
            bool isUp = RandomUtil.GetBool();
            float margin = Random.Range(ball.MyCollider.radius, ball.MyCollider.radius * 3);
            float length = Mathf.Min(3.5f, Reg.ScreenSize.y - 3 - margin);
            float offsetY = length + 0.5f;
            GameObject cube2 = Create(dangerPrefab, new Vector3(posX, offsetY + (isUp ? -margin : margin), 0));
            cube2.transform.localScale = new Vector3(0.3f, length, 1);
            spawnedList.Add(cube2);
            length = Mathf.Min(3.5f, Reg.ScreenSize.y - ball.MyCollider.radius * 5);
            cube2 = Create(squarePrefab, new Vector3(posX, -offsetY + (isUp ? -margin : margin), 0));
            cube2.transform.localScale = new Vector3(0.3f, length, 1);
            spawnedList.Add(cube2); 
        }
        else if (RandomUtil.GetBool())//one danger
        {
            // A single danger block of height 3 centered at y 1, with no margin or screen-size
            // check.
            GameObject danger = Create(dangerPrefab, new Vector3(posX, 1, 0));
            danger.transform.localScale = new Vector3(0.3f, 3, 1);
            spawnedList.Add(danger);   
        }
        else//translate board
        {
            // The board's bounds are symmetric about 0: ScreenSize.y 8 gives min -4 and max 4. It
            // starts at y 0 with speed 4.
            float max = Reg.ScreenSize.y - 4;
            float min = -max;
            VerticalTranslate translate = Create(translatePrefab, new Vector3(posX, 0, 0));
            translate.transform.localScale = new Vector3(0.3f, 2, 1);
            translate.max = max;
            translate.min = min;
            translate.speed = 4;
            spawnedList.Add(translate.gameObject);
        }
        return spawnedList;
    }

    /// <summary>
    /// Builds either the gap pair with both blocks as danger prefabs, or the same single
    /// VerticalTranslate board that GenerateBlocksFor2 uses. max and min are computed before the
    /// branch but read only by the board branch.
    /// </summary>
    private List<GameObject> GenerateBlocksFor3(float posX, bool inLeft)
    {
        List<GameObject> spawnedList = new List<GameObject>();
        float max = Reg.ScreenSize.y - 4;
        float min = -max;
        if (RandomUtil.GetBool())//danger
        {
            bool isUp = RandomUtil.GetBool();
            float margin = Random.Range(ball.MyCollider.radius, ball.MyCollider.radius * 3);
            float length = Mathf.Min(3.5f, Reg.ScreenSize.y - 3 - margin);
            float offsetY = length + 0.5f;
            GameObject cube2 = Create(dangerPrefab, new Vector3(posX, offsetY + (isUp ? -margin : margin), 0));
            cube2.transform.localScale = new Vector3(0.3f, length, 1);
            spawnedList.Add(cube2);
            length = Mathf.Min(3.5f, Reg.ScreenSize.y - ball.MyCollider.radius * 5);
            cube2 = Create(dangerPrefab, new Vector3(posX, -offsetY + (isUp ? -margin : margin), 0));
            cube2.transform.localScale = new Vector3(0.3f, length, 1);
            spawnedList.Add(cube2);
        }
        else//translate board
        {
            VerticalTranslate translate = Create(translatePrefab, new Vector3(posX, 0, 0));
            translate.transform.localScale = new Vector3(0.3f, 2, 1);
            translate.max = max;
            translate.min = min;
            translate.speed = 4;
            spawnedList.Add(translate.gameObject);
        }
        return spawnedList;
    }

    /// <summary>
    /// Builds two VerticalTranslate boards at speed 3, mirrored about y 0. The upper one starts at
    /// y 1 with bounds from 1 to ScreenSize.y - 4, and the lower one starts at y -1 with bounds
    /// from -(ScreenSize.y - 4) to -1. ScreenSize.y 8 gives 1..4 and -4..-1.
    /// </summary>
    private List<GameObject> GenerateBlocksFor4(float posX, bool inLeft)
    {
        List<GameObject> spawnedList = new List<GameObject>();
        float max = Reg.ScreenSize.y - 4;
        float position = 1;
        VerticalTranslate translate = Create(translatePrefab, new Vector3(posX, position, 0));
        translate.transform.localScale = new Vector3(0.3f, 2, 1);
        translate.max = max;
        translate.min = position;
        translate.speed = 3;
        spawnedList.Add(translate.gameObject);
        translate = Create(translatePrefab, new Vector3(posX, -position, 0));
        translate.transform.localScale = new Vector3(0.3f, 2, 1);
        translate.max = -position;
        translate.min = -max;
        translate.speed = 3;
        spawnedList.Add(translate.gameObject);
        return spawnedList;
    }

    /// <summary>
    /// Instantiates the prefab as a child of this spawner, then sets its world position, so the
    /// given coordinates do not depend on where the spawner sits.
    /// </summary>
    private GameObject Create(GameObject prefab, Vector3 position)
    {
        GameObject cube = GameObject.Instantiate(prefab, transform);
        cube.transform.position = position;
        return cube;
    }

    /// <summary>
    /// Works like the GameObject overload but instantiates from a component prefab and returns that
    /// component on the new copy.
    /// </summary>
    private VerticalTranslate Create(VerticalTranslate prefab, Vector3 position)
    {
        VerticalTranslate cube = GameObject.Instantiate(prefab, transform);
        cube.transform.position = position;
        return cube;
    }
}
