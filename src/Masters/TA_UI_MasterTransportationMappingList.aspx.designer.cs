public partial class Master_TA_UI_MasterTransportationMappingList
{
    protected cls_Common objCommon;
}
