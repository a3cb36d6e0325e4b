/*
 * Checks the stored daily-task, account and achievement counters through their static setters and
 * getters, and checks the daily task panel through scene commands. The counter tests pin down how
 * each setter treats its argument: adding it, counting the call or replacing a floored value, with
 * a negative argument clearing. One test runs the example twice as a child process in a shared new
 * directory to see stored values survive a restart. The other tests rely on SceneTest clearing
 * PlayerPrefs before each test and on SameDay seeding today's ids so Load keeps them.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyTaskTests : SceneTest
{
    [Fact]
    public void Counters_ClearOnNegativeAndStepAsTheirCommentsSay()
    {
        // SetUpDepth counts calls: 0 then 5 give 2, so each non-negative call adds one whatever
        // its value, and -1 clears it to 0.
        DayTaskSaveDB.SetUpDepth(0);
        DayTaskSaveDB.SetUpDepth(5);
        Assert.Equal(2, DayTaskSaveDB.GetUpDepth);
        DayTaskSaveDB.SetUpDepth(-1);
        Assert.Equal(0, DayTaskSaveDB.GetUpDepth);
        // SetAllPerfact adds its argument, 3 + 2 + 0 = 5. SetAllOpenBox with 4 then -3 ends at 0,
        // so a negative value clears rather than subtracts.
        DayTaskSaveDB.SetAllPerfact(3);
        DayTaskSaveDB.SetAllPerfact(2);
        DayTaskSaveDB.SetAllPerfact(0);
        Assert.Equal(5, DayTaskSaveDB.GetAllPerfact);
        DayTaskSaveDB.SetAllOpenBox(4);
        DayTaskSaveDB.SetAllOpenBox(-3);
        Assert.Equal(0, DayTaskSaveDB.GetAllOpenBox);
    }

    [Fact]
    public void Stores_AddCoinsFloorTheRewardBaseAndCountClaims()
    {
        // An empty store reads 1000 and 250 leaves it at 1000, while 3000 replaces it.
        Assert.Equal(1000, DayTaskSaveDB.GetDayTaskICoin);
        DayTaskSaveDB.SetDayTaskICoin(250);
        Assert.Equal(1000, DayTaskSaveDB.GetDayTaskICoin);
        DayTaskSaveDB.SetDayTaskICoin(3000);
        Assert.Equal(3000, DayTaskSaveDB.GetDayTaskICoin);
        // SetAllCoin adds, 500 + 20000000000 = 20000000500, so the total must hold values past the
        // int range.
        PlayerAccountDB.SetAllCoin(500);
        PlayerAccountDB.SetAllCoin(20000000000);
        Assert.Equal(20000000500, PlayerAccountDB.GetAllCoin);
        AchiveTaskSaveDB.SetAllFinishTaskCount(1);
        AchiveTaskSaveDB.SetAllFinishTaskCount(1);
        Assert.Equal(2, AchiveTaskSaveDB.GetAllFinishTaskCount);
        AchiveTaskSaveDB.SetAllFinishTaskCount(-1);
        Assert.Equal(0, AchiveTaskSaveDB.GetAllFinishTaskCount);
    }

    [Fact]
    public void StoredValues_LastFromOneStartToTheNext()
    {
        // Both runs use this same new directory as their working directory, so the second start
        // finds only what the first left behind.
        string dir = Directory.CreateTempSubdirectory().FullName;
        Func<string, string> start = commands =>
        {
            // Runs example.dll from the test output folder, feeds it newline-separated commands on
            // standard input and returns everything it printed once it exits.
            ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"));
            info.WorkingDirectory = dir;
            info.RedirectStandardInput = info.RedirectStandardOutput = true;
            using (Process p = Process.Start(info))
            {
                p.StandardInput.Write(commands);
                // Closing input marks the end of the commands; otherwise the child would keep
                // waiting for input and ReadToEnd would not return.
                p.StandardInput.Close();
                string printed = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return printed;
            }
        };
        start("call DayTaskSaveDB SetUpNet 1\ncall PlayerAccountDB SetAllCoin 700\n");
        // Getters are called by their get_ method names, and the child prints each result after "=
        // ".
        string second = start("call DayTaskSaveDB get_GetUpNet\ncall PlayerAccountDB get_GetAllCoin\n");
        Assert.Contains("= 1\n", second);
        Assert.Contains("= 700\n", second);
    }

    [Fact]
    public void OpeningThePanel_ShowsTheThreeStoredTasksAndRedraws()
    {
        SameDay(1, 2, 3);
        // 25 games against a target of 20 still show 20/20 and a full slider, so shown progress
        // stops at the target.
        for (int i = 0; i < 25; i++)
        {
            DayTaskSaveDB.SetAllPlayGame(1);
        }
        DayTaskSaveDB.SetAllLookAds(1);
        DayTaskSaveDB.SetAllLookAds(1);
        // Marking the third task finished hides its row DayTask2.
        DayTaskSaveDB.SetDayThreeTaskIdFinish(1);
        Load();
        Run("click OpenTaskButton");

        Assert.Equal("Complete 20 games", Text("Direction0"));
        Assert.Equal("500", Text("Award0"));
        Assert.Equal("20/20", Text("SliderText0"));
        Assert.Equal(1f, scene.Objects["Slider0"].GetComponent<Slider>().value);
        Assert.True(Visible("CanGet0") && !Visible("NotFinish0"));
        Assert.Equal("Watch 5 videos", Text("Direction1"));
        Assert.Equal("2/5", Text("SliderText1"));
        // Two of five ads gives 2 / 5 = 0.4 on the slider.
        Assert.Equal(0.4f, scene.Objects["Slider1"].GetComponent<Slider>().value);
        Assert.True(!Visible("CanGet1") && Visible("NotFinish1"));
        Assert.False(Visible("DayTask2"));

        // Reopening after one more ad shows 3/5, so the rows are redrawn on every opening.
        Run("click ReturnButton", "call DayTaskSaveDB SetAllLookAds 1", "click OpenTaskButton");
        Assert.Equal("3/5", Text("SliderText1"));
        Assert.False(Visible("DayTask2"));
    }

    [Fact]
    public void RewardText_TakesTheKFormFromAThousand()
    {
        SameDay(1, 2, 3);
        // With the base at 3000 instead of 1000, task 1's reward label switches from the plain 500
        // to the k form.
        DayTaskSaveDB.SetDayTaskICoin(3000);
        Load();
        Run("click OpenTaskButton");
        Assert.Equal("1k", Text("Award0"));
    }

    [Fact]
    public void ClaimingAReward_PaysStoresAndBlocksReturnForASecond()
    {
        SameDay(4, 5, 6);
        DayTaskSaveDB.SetUpDepth(1);
        Load();
        // Only one of the two clicks plays the click sound and opens the +$500 award. Draw0's task
        // 4 is complete after the single SetUpDepth call.
        Run("click OpenTaskButton", "click Draw1", "click Draw0");
        Assert.Equal(1, Count("Sound: dianji"));
        Transform panel = scene.Objects["DayTaskPanel"].transform;
        Assert.Equal("Coin0(Clone)", panel.GetChild(panel.childCount - 1).name);
        Assert.Equal("+$500", Text("AwardCoinText"));

        // Claiming stores slot 0 as finished, hides its row and the popup, logs the event and pays
        // 500 coins. It also plays the coin sound and counts one achievement finish, but
        // AllCoinText still shows 0 for now.
        Run("click GotButton");
        Assert.Equal(1, DayTaskSaveDB.GetFirstDayTaskIdFinish);
        Assert.False(Visible("DayTask0") || Visible("TaskAward"));
        Assert.Equal(1, Count("Analytics event: DaliyTask_UpDepth"));
        Assert.Equal(500, PlayerAccountDB.GetAllCoin);
        Assert.Equal(Coins(500), Text("CoinText"));
        Assert.Equal(Coins(500), Text("DownCoinText"));
        Assert.Equal(1, Count("Sound: coinfly"));
        Assert.Equal(1, AchiveTaskSaveDB.GetAllFinishTaskCount);
        Assert.Equal(Coins(0), Text("AllCoinText"));

        // Within the first second after claiming, ReturnButton leaves the panel open and the coin
        // effect in place, while AllCoinText has caught up to 500.
        Run("click ReturnButton", "wait 0.4");
        Assert.True(Visible("DayTaskPanel"));
        Assert.Equal(Coins(500), Text("AllCoinText"));
        Assert.Equal("Coin0(Clone)", panel.GetChild(panel.childCount - 1).name);
        // After a full second has passed, ReturnButton removes the coin effect and hides the
        // panel.
        Run("wait 0.6", "click ReturnButton");
        Assert.DoesNotContain(Enumerable.Range(0, panel.childCount), i => panel.GetChild(i).name == "Coin0(Clone)");
        Assert.False(Visible("DayTaskPanel"));
    }

    [Fact]
    public void AllThreeClaimed_HideTheHeaderAndSendTheFinishEvent()
    {
        SameDay(4, 5, 6);
        DayTaskSaveDB.SetUpDepth(1);
        DayTaskSaveDB.SetUpNet(1);
        DayTaskSaveDB.SetUpOffLine(1);
        Load();
        // The tasks are claimed in turn, and the DayTaskText header stays until the third claim.
        Run("click OpenTaskButton", "click Draw0", "click GotButton", "click Draw1", "click GotButton", "click Draw2");
        Assert.True(Visible("DayTaskText"));
        Run("click GotButton");
        Assert.False(Visible("DayTaskText"));

        // A new start with all three tasks claimed keeps the header hidden.
        Load();
        Run("click OpenTaskButton");
        Assert.False(Visible("DayTaskText"));
        Assert.Contains("Analytics event: DaliyTaskFinish", output.ToString());
    }

    [Fact]
    public void NewDay_DrawsFreshTasksAndClearsProgress_SameDayKeepsThem()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        // Yesterday's date is stored in invariant format while the culture is en-US, so Load sees
        // a new day.
        PlayerPrefs.SetString("Today", DateTime.Now.AddDays(-1).ToString(CultureInfo.InvariantCulture));
        DayTaskSaveDB.SetFirstDayTaskIdFinish(1);
        DayTaskSaveDB.SetDayThreeTaskIdFinish(1);
        DayTaskSaveDB.SetAllPlayGame(1);
        DayTaskSaveDB.SetAllOpenBox(3);
        Load();
        int[] ids = ControllerDayTask.Instence.DayTaskIdList.ToArray();
        // A new day draws three distinct ids from 1 to 8, stores them in slot order and clears the
        // finish flags and progress counters.
        Assert.Equal(3, ids.Distinct().Count(id => id >= 1 && id <= 8));
        Assert.Equal(new[] { DayTaskSaveDB.GetFirstDayTaskId, DayTaskSaveDB.GetDaySecoedTaskId, DayTaskSaveDB.GetDayThreeTaskId }, ids);
        Assert.Equal(0, DayTaskSaveDB.GetFirstDayTaskIdFinish + DayTaskSaveDB.GetDayThreeTaskIdFinish);
        Assert.Equal(0, DayTaskSaveDB.GetAllPlayGame + DayTaskSaveDB.GetAllOpenBox);

        DayTaskSaveDB.SetAllOpenBox(2);
        DayTaskSaveDB.SetFirstDayTaskIdFinish(1);
        // The device's region changes between the two starts of the same day.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // Loading under de-DE on the same day must still read the stored date and keep the ids,
        // counters and flags.
        Load();
        // The culture is restored before asserting so that a failed assertion cannot leave it
        // changed.
        CultureInfo.CurrentCulture = culture;
        Assert.Equal(ids, ControllerDayTask.Instence.DayTaskIdList);
        Assert.Equal(2, DayTaskSaveDB.GetAllOpenBox);
        Assert.Equal(1, DayTaskSaveDB.GetFirstDayTaskIdFinish);
    }

    [Fact]
    public void Achievement_ShowsAtItsCountAndPaysOnceThroughThePopup()
    {
        // Two finishes leave AchiveDraw hidden; the third, through a scene command, lets it pay
        // +$1000.
        AchiveTaskSaveDB.SetAllFinishTaskCount(1);
        AchiveTaskSaveDB.SetAllFinishTaskCount(1);
        Load();
        Assert.False(Visible("AchiveDraw"));
        Run("call AchiveTaskSaveDB SetAllFinishTaskCount 1");
        Run("click AchiveDraw");
        Assert.Equal("+$1000", Text("AwardCoinText"));
        Run("click GotPanelButton");
        Assert.Equal(1000, PlayerAccountDB.GetAllCoin);
        Assert.Equal(Coins(1000), Text("CoinText"));
        Assert.False(Visible("AchiveTask") || Visible("TaskAward"));
        // Three finishes plus the claim read 4, so paying the achievement counts one more, and a
        // new Load keeps the achievement hidden.
        Assert.Equal(4, AchiveTaskSaveDB.GetAllFinishTaskCount);

        Load();
        Assert.False(Visible("AchiveTask"));
    }
}
