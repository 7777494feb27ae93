namespace SAngler {
    public struct stAnaGuiResidualError {
        public double Xsq;
        public double ResidualError;
        public stAnaGuiResidualError(double dXsq = 0.0, double dResidualError = 0.0) {
            Xsq = dXsq;
            ResidualError = dResidualError;
        }
    }
}
