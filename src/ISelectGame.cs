/// <summary>An option panel of a bet game (Game16Item2-5): its odds shown, the option chosen with its bet code and odds.</summary>
public interface ISelectGame
{
    void OnOpenResult(LotteryProto.oneRoom baseInfo);

    void SetCurId(int index);

    int GetBetType();

    float GetOdds();

    void ClearBets();
}
