/*
 * Fills one name and value row of a property tip, optionally appending a bonus range computed from
 * addPersent, and sets the labels' positions and font size.
 */
using UnityEngine;
using PrireLin.Managers;

public class TipsPropertyView : MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtValue;
    /// <summary>
    /// Percentage applied to each entry of the property's valuearray; zero shows no bonus.
    /// </summary>
    public int addPersent = 0;
    public void setInfo(ItemManager.ItemProperty tip, int fontSize = 17, NGUIText.Alignment alignmeng = NGUIText.Alignment.Left)
    {
        txtName.text = tip.key;
        txtValue.text = tip.value;

        if (addPersent != 0)
        {     
            txtValue.text += ColorConst.colorString06 + " +(";
            // Each entry is scaled as value*addPersent/100 in long arithmetic, and the results are
            // joined with dashes. For example, [100, 250] at 20 appends " +(20-50)" after the
            // value.
            for (int i = 0; i < tip.valuearray.Length; i++)
            {
                long randomValue = tip.valuearray[i]*addPersent/100L;
                if (i==0)
                {
                    txtValue.text += randomValue.ToString();
                }
                else
                {
                    txtValue.text += "-" + randomValue.ToString();
                }

            }

           txtValue.text += ")";
        }

        txtName.transform.localPosition = new Vector3(0, txtName.transform.localPosition.y, txtName.transform.localPosition.z);
        // The value label takes the name label's y and z, so both sit on one row.
        txtValue.transform.localPosition = new Vector3(90, txtName.transform.localPosition.y, txtName.transform.localPosition.z);
        this.txtName.fontSize = fontSize;
        this.txtValue.fontSize = fontSize;

        this.txtValue.alignment = NGUIText.Alignment.Left;
    }



    /// <summary>
    /// Plain variant with no bonus and no font change, using its own x offsets.
    /// </summary>
    public void setInfo(string name, string value) {

        txtName.text = name;
        txtValue.text = value;
        txtName.transform.localPosition = new Vector3(10, txtName.transform.localPosition.y, txtName.transform.localPosition.z);
        txtValue.transform.localPosition = new Vector3(100, txtName.transform.localPosition.y, txtName.transform.localPosition.z);


    }
}
