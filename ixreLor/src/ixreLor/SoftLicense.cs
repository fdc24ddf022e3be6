using System;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace ixreLor
{
/// <summary>
/// The licence of one product. Its serial number, owner and the software key the activation service
/// issued are kept in the registry (HKCU\Software\sytarexSoft\product); nothing here makes a key.
/// </summary>
public class SoftLicense
{
    public enum ActivationLevels
    {
        None,
        Activated
    }

    private readonly string product;

    public SoftLicense(string product, string key)
    {
        this.product = product;
        ProductName = product;
        using (var reg = Registry.CurrentUser.OpenSubKey(RegistryPath))
        {
            if (reg == null)
                return;
            SerialNumber = (string)reg.GetValue("SerialNumber", "");
            OwnerName = (string)reg.GetValue("OwnerName", "");
            OwnerCompany = (string)reg.GetValue("OwnerCompany", "");
            OwnerEMail = (string)reg.GetValue("OwnerEMail", "");
            SoftwareKey = (string)reg.GetValue("SoftwareKey", "");
        }
    }

    private string RegistryPath => @"Software\sytarexSoft\" + product;

    public string ProductName { get; set; }
    public bool AllowTrial { get; set; }
    public string SerialNumber { get; set; } = "";
    public string OwnerName { get; set; } = "";
    public string OwnerCompany { get; set; } = "";
    public string OwnerEMail { get; set; } = "";
    public string SupportEMail => "support@vendor.example";
    public string SoftwareKey { get; private set; } = "";
    public string ServerUrl { get; set; } = WebReference.ActivationService.DefaultUrl;

    /// <summary>
    /// Without a valid key the activation screen is shown unless silent.
    /// </summary>
    public ActivationLevels Active(bool silent)
    {
        if (IsValidLicense(SoftwareKey))
            return ActivationLevels.Activated;
        if (!silent)
        {
            using (var form = new frmActivate(this))
            {
                form.cmdTrial.Visible = AllowTrial;
                form.ShowDialog();
            }
        }
        return ActivationLevels.None;
    }

    public bool DeActivate()
    {
        if (SoftwareKey.Length == 0)
            return false;
        Registry.CurrentUser.DeleteSubKey(RegistryPath, false);
        SoftwareKey = "";
        return true;
    }

    /// <summary>
    /// Stores the key the activation service answered with, together with the serial and owner.
    /// </summary>
    public void SetSoftwareKey(string key)
    {
        using (var reg = Registry.CurrentUser.CreateSubKey(RegistryPath))
        {
            reg.SetValue("SerialNumber", SerialNumber);
            reg.SetValue("OwnerName", OwnerName);
            reg.SetValue("OwnerCompany", OwnerCompany);
            reg.SetValue("OwnerEMail", OwnerEMail);
            reg.SetValue("SoftwareKey", key);
        }
        SoftwareKey = key;
    }

    public bool IsValidSerialNumber(string serial)
    {
        return Regex.IsMatch(serial, "^[A-Z0-9]{5}(-?[A-Z0-9]{5}){4}$");
    }

    /// <summary>
    /// The key's check (its algorithm and the product secret) is not in the tree, so no key, stored or
    /// typed, can be shown valid here.
    /// </summary>
    public bool IsValidLicense(string key)
    {
        return false;
    }
}
}
