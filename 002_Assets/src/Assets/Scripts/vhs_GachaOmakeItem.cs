/*
 * Fills one item row. initialization caches the icon parent and the two labels and hides the
 * labels. SetItemIcon, SetItemName and SetItemNum then each fill and reveal their own part, so
 * initialization must be called before any of them.
 */
using UnityEngine;

public class vhs_GachaOmakeItem : MonoBehaviour {

    private GameObject  _parent;

    private GameObject  _goItemNameLabel;
    private GameObject  _goItemNumLabel;

    private GameObject  _goItemImage;

    public GameObject   _prefabIcon;

    public void initialization()
    {
        _parent = transform.Find( "Parts_Item" ).gameObject;

        _goItemNameLabel = transform.Find( "Parts_Label/Label_ItemName" ).gameObject;
        _goItemNameLabel.SetActive( false );

        _goItemNumLabel = transform.Find( "Parts_Label/Label_ItemNum" ).gameObject;
        _goItemNumLabel.SetActive( false );
    }

    public void SetItemIcon( int itemIcon ){
        // Each call adds another icon instance under Parts_Item. SetLayer gives it the parent's
        // layer so it renders with the rest of the row.
        _goItemImage = NGUITools.AddChild( _parent, _prefabIcon );
        NGUITools.SetLayer( _goItemImage, _parent.layer );

        vhs_IconImage icon = _goItemImage.GetComponent<vhs_IconImage>();
		icon.Initialize( vhs_IconImage.TYPE.ITEM );
        icon.SetButtonDisabled();
		icon.SetImage( itemIcon );
    }

    public void SetItemName( string name ){
        UILabel label = _goItemNameLabel.GetComponent<UILabel>();
        label.text = name;
        _goItemNameLabel.SetActive( true );
    }

    public void SetItemNum( int num ){

        UILabel label = _goItemNumLabel.GetComponent<UILabel>();

        string strLabel = label.text;

        // Fills the $ITEM_NUM$ token in the label's current text: "x$ITEM_NUM$" with 3 becomes
        // "x3". The token is gone after that, so a later call leaves the text unchanged.
        strLabel = strLabel.Replace( "$ITEM_NUM$", "" + num );

        label.text = strLabel;

        _goItemNumLabel.SetActive( true );
    }
}
