namespace SYTAREX.UI.Plastic {
}
