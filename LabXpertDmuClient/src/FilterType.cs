/*
 * Kinds of sample-list filter conditions, visible only inside this assembly. Every member except
 * None carries the SampleTabFilterType attribute. Code that reads that attribute through
 * reflection can therefore pick out the sample-tab filters and skip None.
 */
namespace LabXpertDmuClient
{
    enum FilterType
    {
        None,
        [SampleTabFilterType]
        FilterMachineCondition,
        [SampleTabFilterType]
        RackRangeCondition,
        [SampleTabFilterType]
        ItemTypeCondition,
        [SampleTabFilterType]
        ReportTypeCondition,
        [SampleTabFilterType]
        ReexamStateCondition,
        [SampleTabFilterType]
        SampleStateCondition,
        [SampleTabFilterType]
        CommunicationConditon,
        [SampleTabFilterType]
        MoreCondition,
        [SampleTabFilterType]
        AbnormalAlertCondition,
        [SampleTabFilterType]
        BloodModeCondition,
        [SampleTabFilterType]
        SampleModeCondition,
        [SampleTabFilterType]
        AnalyzeModeCondition,
        [SampleTabFilterType]
        TATCondition,
        [SampleTabFilterType]
        EmergencyCondition
    }
}
