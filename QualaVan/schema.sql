-- The tables that QualaVan reads in DB mode (src/ALTAVEXDataSet.cs). The main folder's tables
-- hold the firms; each firm's data folder holds its purchases, one row per invoice line.
CREATE TABLE firms (
    firm_code       VARCHAR(10) PRIMARY KEY,
    firm_name       VARCHAR(60),
    firm_gstin      VARCHAR(15),
    firm_state_code VARCHAR(2),
    firm_year       VARCHAR(4),
    sale_series     VARCHAR(5),
    purchase_series VARCHAR(2)
);

CREATE TABLE purchase (
    series         VARCHAR(1),
    supplier_name  VARCHAR(60),
    supplier_gstin VARCHAR(15),
    invoice_no     VARCHAR(18),
    invoice_date   DATE,
    receive_date   DATE,
    invoice_value  NUMERIC(12,2),
    pos            VARCHAR(2),
    gst_rate       NUMERIC(5,2),
    taxable_amt    NUMERIC(12,2),
    igst_amt       NUMERIC(12,2),
    cgst_amt       NUMERIC(12,2),
    sgst_amt       NUMERIC(12,2),
    cess_amt       NUMERIC(12,2)
);
