/*
 * Slot-style gambling screen. RebuildPanel lays out one GamblePanel per gambling-hall villager in
 * a vertical reel. PressGambleButton starts a per-frame coroutine that scrolls the reel through a
 * four-stage speed curve, moving panels from the bottom back to the top, until the reel slows and
 * picks the villager in the first list slot. That villager's prize is then shown on the reward
 * panel and added to gold. stageNumber is shared state: 0 means idle, and any other value disables
 * the gamble, return and token buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GambleUI : UIClass {

    public GamblePanel template;
    public RectTransform holder;
    /// <summary>
    /// The y position the last panel must pass before it is moved back to the top; set by
    /// RebuildPanel.
    /// </summary>
    private float endPosition;

    public Transform gamePanel;
    public Transform rewardPanel;

    public List<GamblePanel> gambleList = new List<GamblePanel>();
    /// <summary>
    /// Reel speed in units per second; reset to 200 at each spin and kept between minSpeed and
    /// maxSpeed.
    /// </summary>
    private float speed = 200;
    private float maxSpeed = 1000;
    private float minSpeed = 20;

    //1 = start positive speed, 2 = positive speed 2seconds, 3 = decrease speed, 4 = pull back till done
    private float timeToNextStage;
    private int stageNumber;

    public Villager rewardedVillager;

    public Text rewardName;
    public Text rewardDesc;
    public Text rewardAmount;

    public Text tokenAmount;

    public Text topPrizeAmount;

    public Image rewardIcon;

    private double baseRewardAmount;

    private double currentTopPrize;

    public Button gambleButton;
    public Button returnButton;
    public Button tokenButton;

    public AdReward gambleAdReward;

    /// <summary>
    /// Destroys the old panels before rebuilding, so calling this again leaves no old rows behind.
    /// Rows sit 180 units apart: with three villagers they start at y 0, -180 and -360, and
    /// endPosition becomes -540.
    /// </summary>
    public void RebuildPanel(double newAmount)
    {
        baseRewardAmount = newAmount;

        if(gambleList.Count > 0)
        {
            for(int i = 0; i < gambleList.Count; i ++)
            {
                Destroy(gambleList[i].gameObject);
            }
        }

        gambleList.Clear();

        currentTopPrize = 0;

        List<Villager> myVillagers = GetBuildingManager().GetVillagersForGamblingHall();

        for(int i = 0; i < myVillagers.Count; i ++)
        {
            GamblePanel element = Instantiate(template);
            element.transform.SetParent(holder);
            element.panelRectTransform.anchoredPosition = new Vector2(0, i * -180);
            element.BuildPanel(myVillagers[i], baseRewardAmount);
            element.transform.localScale = new Vector3(1, 1, 1);
            gambleList.Add(element);

            if(myVillagers[i].villagerBonus > currentTopPrize)
            {
                currentTopPrize = myVillagers[i].villagerBonus;
            }
        }

        currentTopPrize *= baseRewardAmount * (1 + GetBonus(BonusID.BonusGamblingRewards));

        endPosition = myVillagers.Count * 180 * -1;
    }

    public override void UpdatePanel()
    {
        base.UpdatePanel();

        //Set panel values

        tokenAmount.text = "x" + ConvertNumberToNiceNumber(GetCurrencyManager().GetGambleTokens().GetCurrencyAmount());
        ToggleButtons();
    }

    private void ToggleButtons()
    {
        if(stageNumber == 0)
        {
            gambleButton.interactable = true;
            returnButton.interactable = true;
            tokenButton.interactable = true;
        }
        else
        {
            gambleButton.interactable = false;
            returnButton.interactable = false;
            tokenButton.interactable = false;
        }
    }

    public override void ShowMainPanel()
    {
        base.ShowMainPanel();
        gamePanel.gameObject.SetActive(true);
        rewardPanel.gameObject.SetActive(false);

        topPrizeAmount.text = ConvertNumberToNiceNumber(currentTopPrize);
    }

    /// <summary>
    /// Ignored while a spin or a pending reward is in progress. StopAllCoroutines prevents two move
    /// chains from running at once, which would translate the reel twice per frame.
    /// </summary>
    public void PressGambleButton()
    {
        if(rewardedVillager == null)
        {
            if(stageNumber == 0)
            {
                speed = 200;
                stageNumber = 1;
                UpdatePanel();
                timeToNextStage = 2;
                StopAllCoroutines();
                StartCoroutine(MoveIEnumerator());
            }   
        }
    }

    public void PressTokenButton()
    {
        gambleAdReward.PurchaseEntity();
        UpdatePanel();
    }

    /// <summary>
    /// Each call handles one frame and then starts a fresh copy of itself, so the loop continues
    /// until the stopped flag ends the chain. At least one panel must exist in gambleList, because
    /// the first and last entries are read every frame.
    /// </summary>
    IEnumerator MoveIEnumerator()
    {
        yield return new WaitForEndOfFrame();
        bool stopped = false;
        timeToNextStage -= Time.deltaTime;

        if (stageNumber == 1)
        {
            // Speed grows 3% per frame: from 200 it reaches the 1000 cap after about 55 frames.
            speed *= 1.03f;

            if(timeToNextStage < 0)
            {
                stageNumber = 2;
                timeToNextStage = 2;
            }
        }
        else if(stageNumber == 2)
        {
            if (timeToNextStage < 0)
            {
                stageNumber = 3;
                // The random slowdown of 1 to 4 s varies where the reel stops.
                timeToNextStage = Random.Range(1.0f, 4.0f);
            }
        }
        else if (stageNumber == 3)
        {
            // Speed shrinks 1% per frame; from 1000 it takes about 390 frames to reach the floor
            // of 20.
            speed *= 0.99f;

            if (timeToNextStage < 0)
            {
                stageNumber = 4;
                timeToNextStage = 4.0f;
            }
        }
        else
        {
            speed *= 0.99f;
        }

        if(speed > maxSpeed)
        {
            speed = maxSpeed;
        }
        else if(speed < minSpeed)
        {
            speed = minSpeed;
        }

        for (int i = 0; i < gambleList.Count; i++)
        {
            gambleList[i].panelRectTransform.Translate(Vector2.down * Time.deltaTime * speed);
        }

        if(stageNumber == 4)
        {
            // Stage 4 has no time limit. The spin ends when the panel at list index 0 slides below
            // -180, and that panel's villager is the winner.
            if (gambleList[0].panelRectTransform.anchoredPosition.y < -180)
            {
                rewardedVillager = gambleList[0].activeVillager;
                StartCoroutine(RewardIEnumerator());
                stopped = true;  
            }
        }

        if (!stopped)
        {
            // Only the last panel in list order is checked, so at most one panel wraps per frame.
            if (gambleList[gambleList.Count - 1].panelRectTransform.anchoredPosition.y < endPosition)
            {
                WrapLastPanel();
            }

            StartCoroutine(MoveIEnumerator());
        }
    }

    IEnumerator RewardIEnumerator()
    {
        yield return new WaitForSeconds(0.5f);
        RewardPlayer();
    }

    /// <summary>
    /// The payout uses the same formula as GamblePanel, so the gold awarded matches the figure
    /// shown on the winning row. Resetting stageNumber and rewardedVillager lets the next
    /// PressGambleButton through.
    /// </summary>
    public void RewardPlayer()
    {
        gamePanel.gameObject.SetActive(false);
        rewardPanel.gameObject.SetActive(true);

        if (rewardedVillager != null)
        {
            rewardIcon.sprite = rewardedVillager.GetVillagerIcon();
            rewardName.text = rewardedVillager.GetVillagerName();
            rewardAmount.text = ConvertNumberToNiceNumber(rewardedVillager.villagerBonus * baseRewardAmount * (1 + GetBonus(BonusID.BonusGamblingRewards)));
            rewardDesc.text = "\"" + rewardedVillager.villagerGamblingText + "\"";
            GetCurrencyManager().GetGold().AddCurrencyAmount(rewardedVillager.villagerBonus * baseRewardAmount * (1 + GetBonus(BonusID.BonusGamblingRewards)));
            stageNumber = 0;
            rewardedVillager = null;
        }
    }

    /// <summary>
    /// Moves the bottom panel to the front of the list and places it 180 units above the panel that
    /// is now second, keeping the spacing. Example: with three panels at -185, -365 and -545
    /// (endPosition -540), the -545 panel moves to y -5. With a single panel, Mathf.Min makes it
    /// reference itself, so it jumps up 180.
    /// </summary>
    public void WrapLastPanel()
    {
        gambleList.Insert(0, gambleList[gambleList.Count - 1]);
        gambleList.RemoveAt(gambleList.Count - 1);
        gambleList[0].panelRectTransform.anchoredPosition = new Vector2(0, gambleList[Mathf.Min(1, gambleList.Count - 1)].panelRectTransform.anchoredPosition.y + 180);
    }
}
