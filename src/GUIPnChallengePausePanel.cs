/*
 * Drives the in-challenge pause panel: continue ends the pause, hides the panel and shows the HUD,
 * the retry buttons buy a retry with tickets, and exit leaves the challenge after a short
 * real-time delay. While enabled it keeps the retry widgets matched to the ticket balance.
 */
using UnityEngine;
using System.Collections;

public class GUIPnChallengePausePanel : MonoBehaviour
{
  public Gui_Challenge guiChallenge;
  public GUI_ChallengeController gUI_ChallengeController;
  public UIWidget wdRetryOn;
  public UIWidget wdRetryOff;

  /// <summary>
  /// After resuming, hands guiControllerGame.OnPause to BackButton.AddAction; calling
  /// OnContinueButton alone skips that step.
  /// </summary>
  public void ContinueButton()
  {
      OnContinueButton();
      Singleton<BackButton>.instance.AddAction(gUI_ChallengeController.guiControllerGame.OnPause);
  }

  public void OnContinueButton()
  {
      Scene2GameLogic.instance.EndPause();
      gameObject.SetActive(false);
      gUI_ChallengeController.ShowHud(true);
  }

  #region botoes de retry

  public void RetryButton()
  {
      Debug.Log("GUIPnChallengePausePanel.RetryButton");
      Singleton<ManagerBilling>.instance.Buy(_Retry, new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY));
  }

  /// <summary>
  /// Same ticket purchase as RetryButton, but its callback calls RetryChallenge(false) instead of
  /// true.
  /// </summary>
  public void RetryButtonBeforeFinish()
  {
      Debug.Log("GUIPnChallengePausePanel.RetryButtonBeforeFinish");
      Singleton<ManagerBilling>.instance.Buy(_RetryBeforeFinish, new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY));
  }

  void _Retry()
  {
      guiChallenge.RetryChallenge(true);
  }

  void _RetryBeforeFinish()
  {
      guiChallenge.RetryChallenge(false);
  }

  #endregion

  public void ExitButton()
  {
      StartCoroutine(ExitCoroutine());
  }

  IEnumerator ExitCoroutine()
  {
      // Unscaled 0.1 s wait, then ExitChallenge(true).
      yield return new WaitForSecondsRealtime(0.1f);
      guiChallenge.ExitChallenge(true);
  }

  void OnEnable()
  {
      BillingEvents.OnCurrencyBalanceChanged += UpdateRetryStatus;
      UpdateRetryStatus(CurrencyType.TICKET_CURRENCY);
  }

  void OnDisable()
  {
      BillingEvents.OnCurrencyBalanceChanged -= UpdateRetryStatus;
  }

  void UpdateRetryStatus(CurrencyType currency)
  {
      if(currency == CurrencyType.TICKET_CURRENCY)
      {
          NGUITools.SetActive(wdRetryOff.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY)  <  1);
          NGUITools.SetActive(wdRetryOn.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) > 0);
      }
  }
}
