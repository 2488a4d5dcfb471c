/*
 * Keeps the campaign templates and the campaigns now running. Init loads the templates from XML
 * held by DataController. Save and Load write and read the templates as a Resources asset, and
 * NovaCampanha turns a template into a running campaign.
 */
using System.Collections.Generic;
using UnityEngine;
using NorvaTia;

public class MarketingController : MonoBehaviour
{
    [HideInInspector]
    public List<CampanhaDeMarketing> OpcoesMarketing;
    [HideInInspector]
    public List<CampanhaDeMarketing> CampanhasEmAndamento;

    public void Init()
    {
        CampanhasEmAndamento = new List<CampanhaDeMarketing>();
        OpcoesMarketing = new List<CampanhaDeMarketing>();

        OpcoesMarketing = V_Extension.XmlDeserialize<List<CampanhaDeMarketing>>(DataController._MarketingData);
    }

    public void Save()
    {
       // Load reads this same file, since Resources.Load takes the path under Resources without
       // the extension.
       XmlHelper.CreateXML(Application.dataPath + "/Resources/Data/", "MarketingData.xml", OpcoesMarketing.XmlSerialize());
    }

    public void Load()
    {
        TextAsset textAsset = Resources.Load("Data/MarketingData", typeof(TextAsset)) as TextAsset;
        OpcoesMarketing = textAsset.text.XmlDeserialize<List<CampanhaDeMarketing>>();
    }

    public void NovaCampanha(int campanhaId, int regiaoId)
    {
        NovaCampanha(campanhaId, new int[] { regiaoId });
    }

    public void NovaCampanha(int campanhaId, int[] regioes)
    {
        // campanhaId is a position in OpcoesMarketing, not a match on the template's id field.
        CampanhasEmAndamento.Add(CampanhaDeMarketing.IniciaCampanha(OpcoesMarketing[campanhaId], regioes));
    }
}
