/*
 * Wraps one FashionData config entry for the fashion lists. The constructor stores the entry, then
 * passes each of its ten condition and cost lists to the matching Parse method in a fixed order,
 * once per instance. fashionData exposes the stored entry, which FashionMediator reads to sort
 * parsers by id.
 */
using System.Collections.Generic;
using Config;

public class FashionDataParser
{
    private FashionData _fashionData;

    public FashionDataParser(FashionData sourceData)
    {
        // sourceData must not be null, since its lists are read right after it is stored.
        _fashionData = sourceData;

        //parse
        ParseTimeActiveConds(_fashionData.timeCond);
        ParseForeverActiveConds(_fashionData.foreverCond);
        ParseTimeCondGoodsCost(_fashionData.timeCondGoodsCost);
        ParseTimeCondCurrencyCost(_fashionData.timeCondCurrencyCost);
        ParseForeverCondGoodsCost(_fashionData.foreverCondGoodsCost);
        ParseForeverCondCurrencyCost(_fashionData.foreverCondCurrencyCost);
        ParseTimeBuyGoodsCost(_fashionData.timeBuyGoodsCost);
        ParseTimeBuyCurrencyCost(_fashionData.timeBuyCurrencyCost);
        ParseForeverBuyGoodsCost(_fashionData.foreverBuyGoodsCost);
        ParseForeverBuyCurrencyCost(_fashionData.foreverBuyCurrencyCost);
    }

    /// <summary>
    /// Returns the same object that was passed to the constructor.
    /// </summary>
    public FashionData fashionData
    {
        get
        {
            return _fashionData;
        }
    }

    private void ParseTimeActiveConds(List<FashionActiveConds> timeCond)
    {

    }

    private void ParseForeverActiveConds(List<FashionActiveConds> foreverCond)
    {

    }

    private void ParseTimeCondGoodsCost(List<FashionTimeGoodsCost> timeCondGoodsCost)
    {

    }

    private void ParseTimeCondCurrencyCost(List<FashionTimeCurrencyCost> timeCondCurrencyCost)
    {

    }

    private void ParseForeverCondGoodsCost(List<FashionGoodsCost> foreverCondGoodsCost)
    {

    }

    private void ParseForeverCondCurrencyCost(List<FashionCurrencyCost> foreverCondCurrencyCost)
    {

    }

    private void ParseTimeBuyGoodsCost(List<FashionTimeGoodsCost> timeBuyGoodsCost)
    {

    }

    private void ParseTimeBuyCurrencyCost(List<FashionTimeCurrencyCost> timeBuyCurrencyCost)
    {

    }

    private void ParseForeverBuyGoodsCost(List<FashionGoodsCost> foreverBuyGoodsCost)
    {

    }

    private void ParseForeverBuyCurrencyCost(List<FashionCurrencyCost> foreverBuyCurrencyCost)
    {

    }
}
