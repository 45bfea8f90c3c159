public partial class Masters_TA_UI_Master_EmployeeModify : Base.BasePage {
    /// <summary>
    /// Fills the visible text of every listed label, radio button, check box, button and drop-down
    /// placeholder for culture e. Each key comes from ResourceStrings.StringLookup.Get and is then
    /// resolved by Language.GetString for that culture, so one call relabels the page in one
    /// language. The NoInlining attribute keeps the JIT from folding this method into its callers.
    /// Every assignment is independent, so their order has no effect on the result, but an
    /// exception part way through leaves the later controls with their earlier text.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ApplyLanguage(System.Globalization.CultureInfo e) {
        // Each statement replaces only the Text property. Values, selection and visibility of the
        // controls stay as they were, so calling this again, for example after a culture change,
        // relabels the page without clearing what the user entered.
        lbl_EntranceName.Text = Language.GetString(ResourceStrings.StringLookup.Get(160978), e); lbl_HostelWorker.Text = Language.GetString(ResourceStrings.StringLookup.Get(160848), e); lbl_AnniversaryDate.Text = Language.GetString(ResourceStrings.StringLookup.Get(54008), e);
        lbl_BasicSalary.Text = Language.GetString(ResourceStrings.StringLookup.Get(54072), e); lbl_BloodGroup.Text = Language.GetString(ResourceStrings.StringLookup.Get(54128), e); lbl_CardNo.Text = Language.GetString(ResourceStrings.StringLookup.Get(5020), e);
        lbl_City.Text = Language.GetString(ResourceStrings.StringLookup.Get(60306), e); lbl_ContactAddress.Text = Language.GetString(ResourceStrings.StringLookup.Get(54246), e); lbl_Country.Text = Language.GetString(ResourceStrings.StringLookup.Get(60350), e);
        lbl_DateofBirth.Text = Language.GetString(ResourceStrings.StringLookup.Get(54308), e); lbl_DateofBirthAsPerRec.Text = Language.GetString(ResourceStrings.StringLookup.Get(54364), e); lbl_DateofJoining.Text = Language.GetString(ResourceStrings.StringLookup.Get(54442), e);
        // The two effective-date labels on this line use the same lookup key as lblEmpTypEffDate
        // and lblEmpCatEffDate further down, so all four always show identical text in any
        // culture.
        lbl_Designation.Text = Language.GetString(ResourceStrings.StringLookup.Get(5180), e); lblDesigEffectiveDate.Text = Language.GetString(ResourceStrings.StringLookup.Get(156406), e); lblBasicSalEffectiveDate.Text = Language.GetString(ResourceStrings.StringLookup.Get(156406), e);
        lbl_District.Text = Language.GetString(ResourceStrings.StringLookup.Get(54502), e); lbl_EmailID.Text = Language.GetString(ResourceStrings.StringLookup.Get(54552), e); lbl_EmployeeFirstName.Text = Language.GetString(ResourceStrings.StringLookup.Get(4884), e);
        lbl_EmployeeID.Text = Language.GetString(ResourceStrings.StringLookup.Get(4924), e); lbl_EmployeeStatus.Text = Language.GetString(ResourceStrings.StringLookup.Get(54780), e); lbl_FathersName.Text = Language.GetString(ResourceStrings.StringLookup.Get(54842), e);
        lbl_Gender.Text = Language.GetString(ResourceStrings.StringLookup.Get(5236), e); lbl_LastName.Text = Language.GetString(ResourceStrings.StringLookup.Get(54898), e); lbl_LeaveSanctioninguthority.Text = Language.GetString(ResourceStrings.StringLookup.Get(54948), e);
        lbl_Maritalstatus.Text = Language.GetString(ResourceStrings.StringLookup.Get(55032), e); lbl_MiddleName.Text = Language.GetString(ResourceStrings.StringLookup.Get(55092), e); lbl_MobileNumber.Text = Language.GetString(ResourceStrings.StringLookup.Get(55146), e);
        lbl_MothersName.Text = Language.GetString(ResourceStrings.StringLookup.Get(55204), e); lbl_Nationality.Text = Language.GetString(ResourceStrings.StringLookup.Get(55260), e); lbl_NoofChildren.Text = Language.GetString(ResourceStrings.StringLookup.Get(55316), e);
        lbl_NoofSpouse.Text = Language.GetString(ResourceStrings.StringLookup.Get(55374), e); lbl_PassportexpiryDate.Text = Language.GetString(ResourceStrings.StringLookup.Get(55428), e); lbl_PassportNo.Text = Language.GetString(ResourceStrings.StringLookup.Get(55498), e);
        lbl_PermanentAddress.Text = Language.GetString(ResourceStrings.StringLookup.Get(55602), e); lbl_PersonalMailID.Text = Language.GetString(ResourceStrings.StringLookup.Get(55668), e); lbl_PhoneNumber.Text = Language.GetString(ResourceStrings.StringLookup.Get(55732), e);
        lbl_Photo.Text = Language.GetString(ResourceStrings.StringLookup.Get(55788), e); lbl_PolicyName1.Text = Language.GetString(ResourceStrings.StringLookup.Get(55832), e); lbl_PreviousExperience.Text = Language.GetString(ResourceStrings.StringLookup.Get(55944), e);
        lbl_QualifactionattheTimeofJoining.Text = Language.GetString(ResourceStrings.StringLookup.Get(56014), e); lbl_QualificationduringEmployment.Text = Language.GetString(ResourceStrings.StringLookup.Get(56108), e);
        lbl_Religion.Text = Language.GetString(ResourceStrings.StringLookup.Get(56200), e); lbl_ReportingTo.Text = Language.GetString(ResourceStrings.StringLookup.Get(56250), e); lbl_State.Text = Language.GetString(ResourceStrings.StringLookup.Get(60496), e);
        lbl_Transportation.Text = Language.GetString(ResourceStrings.StringLookup.Get(56306), e); lbl_UserGroup.Text = Language.GetString(ResourceStrings.StringLookup.Get(56368), e); lbl_UserName.Text = Language.GetString(ResourceStrings.StringLookup.Get(35538), e);
        lbl_VehicleNumber.Text = Language.GetString(ResourceStrings.StringLookup.Get(56420), e); lbl_VehicleType.Text = Language.GetString(ResourceStrings.StringLookup.Get(56480), e); lbl_VisaExpiryDate.Text = Language.GetString(ResourceStrings.StringLookup.Get(56536), e);
        // The mandatory-fields notice is written from one key into three controls:
        // lbl_IndicatesMandatoryFields here, lblIndicateMandatoryFields and lbl_Mandatory below.
        // Changing that key changes all three together.
        lbl_VisaNo.Text = Language.GetString(ResourceStrings.StringLookup.Get(56598), e); lbl_IndicatesMandatoryFields.Text = Language.GetString(ResourceStrings.StringLookup.Get(8638), e); lbl_HeaderEmployeeMaster.Text = Language.GetString(ResourceStrings.StringLookup.Get(60174), e);
        // The header and the three numbered master labels share one key, so each step of the form
        // shows the same translated title.
        lblEmployeeMaster.Text = Language.GetString(ResourceStrings.StringLookup.Get(60174), e); lblEmployeeMaster1.Text = Language.GetString(ResourceStrings.StringLookup.Get(60174), e); lblEmployeeMaster2.Text = Language.GetString(ResourceStrings.StringLookup.Get(60174), e);
        // The flexible-timings Yes/No captions reuse the keys given to the hostel Yes/No buttons,
        // so both pairs always read the same.
        lblIndicateMandatoryFields.Text = Language.GetString(ResourceStrings.StringLookup.Get(8638), e); lblIsFlexibleTimings.Text = Language.GetString(ResourceStrings.StringLookup.Get(27352), e); rbtnFlexibleTimingsYes.Text = Language.GetString(ResourceStrings.StringLookup.Get(18066), e);
        rbtnFlexibleTimingsNo.Text = Language.GetString(ResourceStrings.StringLookup.Get(18102), e); rbtn_Active.Text = Language.GetString(ResourceStrings.StringLookup.Get(48772), e); rbtn_Female.Text = Language.GetString(ResourceStrings.StringLookup.Get(193826), e);
        rbtn_Inactive.Text = Language.GetString(ResourceStrings.StringLookup.Get(193882), e); rbtn_Male.Text = Language.GetString(ResourceStrings.StringLookup.Get(193942), e); rbtn_Married.Text = Language.GetString(ResourceStrings.StringLookup.Get(193994), e);
        rbtn_Single.Text = Language.GetString(ResourceStrings.StringLookup.Get(194102), e); chk_CompOffEligible.Text = Language.GetString(ResourceStrings.StringLookup.Get(152024), e); chk_EligibleESI.Text = Language.GetString(ResourceStrings.StringLookup.Get(152112), e);
        chk_EligiblePF.Text = Language.GetString(ResourceStrings.StringLookup.Get(152182), e); chk_OTEligible.Text = Language.GetString(ResourceStrings.StringLookup.Get(156686), e); chk_CompOffAndOT.Text = Language.GetString(ResourceStrings.StringLookup.Get(164654), e);
        chk_OutdoorEmployee.Text = Language.GetString(ResourceStrings.StringLookup.Get(156740), e); chk_ReportsExcl.Text = Language.GetString(ResourceStrings.StringLookup.Get(152250), e); rbtn_HostelYes.Text = Language.GetString(ResourceStrings.StringLookup.Get(18066), e);
        // Most buttons take an untranslated prefix from StringLookup.Get(3960), joined in front of
        // the translated caption. The prefix is not passed through Language.GetString, so it stays
        // the same in every culture. The Next and Back buttons repeat one caption key per
        // direction, so all three of each read alike.
        rbtn_HostelNo.Text = Language.GetString(ResourceStrings.StringLookup.Get(18102), e); btn_Next1.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(149360), e); btn_Modify.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(9018), e);
        btn_Next2.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(149360), e); btn_Back1.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(9038), e); btn_Back2.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(9038), e);
        btn_Next3.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(149360), e); btn_Back3.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(9038), e); btn_Cancel.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(25690), e);
        // btn_Save gets only the translated caption, with no prefix. ButSave, ImageButton3 and
        // btn_Modify use the same caption key but add the prefix, so those buttons can differ in
        // their leading text.
        btn_Save.Text = Language.GetString(ResourceStrings.StringLookup.Get(9018), e); btn_Cancel3.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(25690), e); btn_AddPolicy.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(13624), e);
        btn_View.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(148940), e); ImageButton3.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(9018), e); ImageButton4.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(25690), e);
        // The tab buttons come in one "main" variant and several "blur" variants per tab, one set
        // for each step. Each of the four tab captions is written into every variant, so whichever
        // variant is visible on a step shows the same text.
        ButSave.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(9018), e); ImageButton1.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(25690), e); btn_Personal_main.Text = Language.GetString(ResourceStrings.StringLookup.Get(156012), e);
        btn_Official_blur.Text = Language.GetString(ResourceStrings.StringLookup.Get(155940), e); btn_LeavePolicy_blur.Text = Language.GetString(ResourceStrings.StringLookup.Get(155664), e); btn_Others_blur.Text = Language.GetString(ResourceStrings.StringLookup.Get(155978), e);
        btn_Personal_blur.Text = Language.GetString(ResourceStrings.StringLookup.Get(156012), e); btn_Official_main.Text = Language.GetString(ResourceStrings.StringLookup.Get(155940), e); btn_LeavePolicy_blur1.Text = Language.GetString(ResourceStrings.StringLookup.Get(155664), e);
        btn_Others_blur1.Text = Language.GetString(ResourceStrings.StringLookup.Get(155978), e); btn_Personal_blur1.Text = Language.GetString(ResourceStrings.StringLookup.Get(156012), e); btn_Official_blur1.Text = Language.GetString(ResourceStrings.StringLookup.Get(155940), e);
        btn_LeavePolicy_main.Text = Language.GetString(ResourceStrings.StringLookup.Get(155664), e); btn_Others_blur2.Text = Language.GetString(ResourceStrings.StringLookup.Get(155978), e); btn_Personal_blur2.Text = Language.GetString(ResourceStrings.StringLookup.Get(156012), e);
        btn_Official_blur2.Text = Language.GetString(ResourceStrings.StringLookup.Get(155940), e); btn_LeavePolicy_blur2.Text = Language.GetString(ResourceStrings.StringLookup.Get(155664), e); btn_Others_main.Text = Language.GetString(ResourceStrings.StringLookup.Get(155978), e);
        // Only the leading items of each drop-down are relabelled; their Value fields are
        // untouched. ddl_VehicleType must already hold at least three items and every other list
        // at least one. If a list is shorter, the indexer throws and the labels after it are not
        // set. All placeholder first items share one key, so they read the same.
        ddl_VehicleType.Items[0].Text = Language.GetString(ResourceStrings.StringLookup.Get(578), e); ddl_VehicleType.Items[1].Text = Language.GetString(ResourceStrings.StringLookup.Get(213988), e); ddl_VehicleType.Items[2].Text = Language.GetString(ResourceStrings.StringLookup.Get(213938), e);
        ddl_Country.Items[0].Text = Language.GetString(ResourceStrings.StringLookup.Get(578), e); ddl_State.Items[0].Text = Language.GetString(ResourceStrings.StringLookup.Get(578), e); ddl_City.Items[0].Text = Language.GetString(ResourceStrings.StringLookup.Get(578), e);
        ddl_LeavePolicy.Items[0].Text = Language.GetString(ResourceStrings.StringLookup.Get(578), e); ddl_Designation.Items[0].Text = Language.GetString(ResourceStrings.StringLookup.Get(578), e); ddl_ReportingTo.Items[0].Text = Language.GetString(ResourceStrings.StringLookup.Get(578), e);
        ddl_LeaveSancAuthority.Items[0].Text = Language.GetString(ResourceStrings.StringLookup.Get(578), e); ddl_BusRouteNo.Items[0].Text = Language.GetString(ResourceStrings.StringLookup.Get(578), e); ddlEmpCatagory.Items[0].Text = Language.GetString(ResourceStrings.StringLookup.Get(578), e);
        // The employee type and category labels get their own keys. Their effective-date labels
        // reuse the shared effective-date key, like the designation and salary ones above.
        ddlEmpType.Items[0].Text = Language.GetString(ResourceStrings.StringLookup.Get(578), e); lblEmpCategory.Text = Language.GetString(ResourceStrings.StringLookup.Get(164230), e); lblEmpType.Text = Language.GetString(ResourceStrings.StringLookup.Get(164312), e);
        // Button1 follows the prefixed button pattern: the untranslated prefix plus a translated
        // caption.
        lblEmpTypEffDate.Text = Language.GetString(ResourceStrings.StringLookup.Get(156406), e); lblEmpCatEffDate.Text = Language.GetString(ResourceStrings.StringLookup.Get(156406), e); Button1.Text = ResourceStrings.StringLookup.Get(3960) + Language.GetString(ResourceStrings.StringLookup.Get(151904), e);
        lblEffectiveDateLeve.Text = Language.GetString(ResourceStrings.StringLookup.Get(150208), e); lbl_Personal.Text = Language.GetString(ResourceStrings.StringLookup.Get(156012), e); lbl_Others.Text = Language.GetString(ResourceStrings.StringLookup.Get(155978), e);
        lbl_Official.Text = Language.GetString(ResourceStrings.StringLookup.Get(155940), e); lbl_LeavePolicy.Text = Language.GetString(ResourceStrings.StringLookup.Get(155664), e); lbl_Mandatory.Text = Language.GetString(ResourceStrings.StringLookup.Get(8638), e);
        // The chained assignment evaluates the lookup once and stores the same string in both
        // rbtnMobileClockYes and rbtnSMSEnable. The next line does the same for the two "off"
        // buttons, so the SMS and mobile-clock choices always show matching captions.
        lblIsActiveDate.Text = Language.GetString(ResourceStrings.StringLookup.Get(161574), e); lblMobileClock.Text = Language.GetString(ResourceStrings.StringLookup.Get(164584), e); rbtnSMSEnable.Text = rbtnMobileClockYes.Text = Language.GetString(ResourceStrings.StringLookup.Get(194512), e);
        rbtnSMSDisable.Text = rbtnMobileClockNo.Text = Language.GetString(ResourceStrings.StringLookup.Get(194474), e); lblSMSEnableDisable.Text = Language.GetString(ResourceStrings.StringLookup.Get(164882), e);
    }
    /// <summary>
    /// Looks up the signed-in user's rights for this page and sends the browser away when none are
    /// returned. The result is kept in the rightsData field, not a local, so it outlives this call.
    /// The NoInlining attribute keeps this method as its own frame.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void CheckPageRights() {
        // The session value is turned into an int with Convert.ToInt32. A missing session entry
        // becomes 0 rather than an error, while a non-numeric string throws a FormatException. The
        // fixed 18 and the looked-up string are passed to Access.checkRights unchanged on every
        // call.
        rightsData = Access.checkRights(18, System.Convert.ToInt32(Session[ResourceStrings.StringLookup.Get(5978)]), ResourceStrings.StringLookup.Get(12728));
        // Access is judged only by whether the first table has any rows: zero rows redirects, and
        // one or more rows lets the page continue. If checkRights returned no tables, Tables[0]
        // throws instead of redirecting. Response.Redirect with a single argument ends the current
        // response, so code after a call to this method does not run for a denied user.
        if (rightsData.Tables[0].Rows.Count == 0) { Response.Redirect(ResourceStrings.StringLookup.Get(270520)); }
    }
}
