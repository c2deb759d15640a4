/*
 * Builds the level-select grid: cols by raws copies of the tile prefab, laid out below the back
 * button. The first profile.levels tiles are clickable and show their saved stars. The btns list
 * keeps the cells in row-major order, and both the click handler and OnResize rely on that order
 * to map a cell to its level index.
 */
using UnityEngine;
using System.Collections.Generic;

public class Levels : MScene {

    public GameObject tile;
    public int cols = 4;
    public int raws = 4;
    private List<GameObject> btns;

    protected override void InitGui()
    {
        base.InitGui();
        getButton("BackBtn").onClick = delegate(MButton a)
        {
            getSound("UpSnd").play();
            Application.LoadLevel("Menu");
        };
        getButton("BackBtn").onDown = delegate(MButton a)
        {
            getSound("DownSnd").play();
        };
        showBtns();
    }
    
    private void showBtns()
    {
        btns = new List<GameObject>();

        // The back button's height plus 10% is kept free at the top, and the rest is split evenly.
        // With a view 8 wide and cols = 4, colWidth is 2 and the cell centres fall at x + 1, 3, 5
        // and 7.
        float topSide = getButton("BackBtn").height * 1.1f;
        float colWidth = MApplication.instance.worldViewArea.width / cols;
        float rawHeight = (MApplication.instance.worldViewArea.height - topSide) / raws;

        for (int i = 0; i < raws; i++)
        {
            for (int j = 0; j < cols; j++)
            {
                float x = MApplication.instance.worldViewArea.x + colWidth * (j + 0.5f);
                float y = MApplication.instance.worldViewArea.yMax - topSide - rawHeight * (i + 0.5f) + 0.1f;

                GameObject newCell = Instantiate(tile, new Vector3(x, y, 0), Quaternion.identity) as GameObject;
                MLevelButton newButton = newCell.GetComponent(typeof(MLevelButton)) as MLevelButton;
                newButton.scaleX *= GameObject.Find("Back").GetComponent<MSprite>().scaleX*0.8f;
                newButton.scaleY *= GameObject.Find("Back").GetComponent<MSprite>().scaleY*0.8f;
                // Levels are numbered row by row: row 1, column 2 of a 4-wide grid is index 6,
                // labelled "7".
                int stars = MApplication.instance.profile.getStars(i * cols + j);

                int levels = MApplication.instance.profile.levels;
                // Only indices below profile.levels are unlocked; Game.Complete raises that value
                // to currentLevel + 2 on a win.
                if (i * cols + j < levels)
                {
                    newButton.SetStars(stars);
                    newButton.onClick = delegate(MButton target)
                    {
                        getSound("UpSnd").play();
                        // The list index equals i * cols + j because the cells are added in that
                        // order.
                        MApplication.instance.currentLevel = btns.IndexOf(target.gameObject);
                        Application.LoadLevel("Game");
                    };
                    newButton.onDown = delegate(MButton a)
                    {
                        getSound("DownSnd").play();
                    };

                }
                else
                {
                    newButton.enable = false;
                }
                tk2dTextMesh labelMesh = newCell.GetComponentInChildren(typeof(tk2dTextMesh)) as tk2dTextMesh;
                labelMesh.text = (i * cols + j + 1).ToString();

                btns.Add(newCell);
            }
        }

        // The template is removed from the scene once all the copies exist.
        Destroy(tile);
        Game.screenShot();
    }
    

    protected override void OnResize()
    {
        base.OnResize();

        float topSide = getButton("BackBtn").height * 1.1f;
        float colWidth = MApplication.instance.worldViewArea.width / cols;
        float rawHeight = (MApplication.instance.worldViewArea.height - topSide) / raws;

        for (int i=0;i<raws;i++)
        {
            for (int j = 0; j < cols; j++)
            {
                // Reads the cells by the same row-major index, so cols and raws must not change
                // after showBtns has filled btns.
                GameObject gameObj = btns[i*cols + j];
                MButton cell = gameObj.GetComponent(typeof(MButton)) as MButton;
                cell.x = MApplication.instance.worldViewArea.x + colWidth * (j + 0.5f);
                cell.y = MApplication.instance.worldViewArea.yMax - topSide - rawHeight * (i + 0.5f) + 0.1f;
            }
        }
    }

    protected override void OnBackClick()
    {
        base.OnBackClick();
        Application.LoadLevel("Menu");
    }

}
