/*
 * Builds a date picker panel: its setup step adds the picker controller and ties the picker's
 * teardown to a destroy controller.
 */
using LANNEZO.Core;
using System;
using UnityEngine;

public class DatePickerBuilder : VFPanelBuilder {

    public DatePickerBuilder() : base(null) {
        this.Name = "DatePickerController";
        this.BuilderSetting += DatePickerSetting;
    }

    public Action<bool, VFJsonDictionary> Callback { get; set; }

    private void DatePickerSetting(GameObject gameObject) {
        DatePickerController datePickerController = gameObject.AddComponent<DatePickerController>();
        // This is read when setup runs, so Callback must be set on the builder before the panel is
        // built.
        datePickerController.Callback = this.Callback;
        VFDestroyController destroyController = gameObject.AddComponent<VFDestroyController>();
        destroyController.IsDestroy += datePickerController.IsDestroy;
    }

}
